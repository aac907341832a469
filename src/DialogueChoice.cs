using System.Collections.Generic;
using UnityEngine;

namespace ORKFramework
{
	using ORKFramework.Utility;
	using ORKFramework.Events;

	/// <summary>
	/// A dialogue, which slowly displays a message.
	/// A speaker can be used to display a portrait and the speaker's name.
	/// Also it's possible to play an audio clip.
	/// </summary>
	public class DialogueChoice : BaseData, IChoice, IChoiceSimple
	{
		/// <summary>
		/// The wait of the dialogue.
		/// The event waits until the dialogue is closed.
		/// If disabled, the event will continue without waiting for the dialogue.
		/// </summary>
		[ORKEditorHelp("Wait", "The event waits until the dialogue is closed.\nIf disabled, the event will continue without waiting for the dialogue.", "")]
		[ORKEditorLayout("type", DialogueType.Message, endCheckGroup=true)]
		public bool waitClose = true;

		/// <summary>
		/// The type of the dialogue.
		/// </summary>
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		[ORKEditorHelp("Dialogue Type", "Select the type of the dialogue:\n- Message: Displays a message.\n- Choice: Displays a message and a list of choices.\n- Auto Close: Displays a message and closes the dialogue after time.", "")]
		public DialogueType type;

		/// <summary>
		/// The gui box displaying the dialogue.
		/// </summary>
		[ORKEditorInfo(ORKDataType.GUIBox, separator=true)]
		[ORKEditorHelp("GUI Box", "The GUI box used to display the dialogue.", "")]
		public int guiBoxID;

		/// <summary>
		/// Use a speaker.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Speaker Settings")]
		[ORKEditorHelp("Use Speaker", "A selected event actor will be used as speaker.\nYou can display the name and a portrait of the speaker. The speaker's game object can be used to play an audio clip.", "")]
		public bool useSpeaker = false;

		/// <summary>
		/// The actor id.
		/// </summary>
		[ORKEditorInfo(isTabPopup = true, tabPopupID = 0)]
		[ORKEditorHelp("Actor", "Select the actor that will be used as speaker.", "")]
		[ORKEditorLayout("useSpeaker", true)]
		public int actorID;

		/// <summary>
		/// Show the message at the position of the actor.
		/// </summary>
		[ORKEditorInfo(separator=true)]
		[ORKEditorHelp("Display At Actor", "The GUI box will be displayed at the position of the actor.\nIf disabled or the actor has no game object, the GUI box position is used.", "")]
		public bool atActorPosition;

		/// <summary>
		/// The path to a child of the actor model where the display will be positioned.
		/// </summary>
		[ORKEditorHelp("Path to Child", "The GUI box is positioned at a child object of the actor.\nLeave empty if no child object should be used.", "")]
		[ORKEditorInfo(expandWidth=true)]
		[ORKEditorLayout("atActorPosition", true)]
		public string posChildName = string.Empty;
		/// <summary>
		/// The offset added to the object's position.
		/// </summary>
		[ORKEditorHelp("Offset", "Offset added to the object's position.", "")]
		[ORKEditorLayout(endCheckGroup=true)]
		public Vector2 posOff = Vector2.zero;

		/// <summary>
		/// Show the speaker's name.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorHelp("Show Name", "Show the name of the speaker in the name box of the GUI box.", "")]
		[ORKEditorLayout(setDefault = true, defaultValue = false)]
		public bool speakerName;
		/// <summary>
		/// Show the speaker's portraits.
		/// </summary>
		[ORKEditorHelp("Show Portrait", "Show a portrait of the speaker.", "")]
		[ORKEditorLayout(setDefault = true, defaultValue = false)]
		public bool speakerPortrait;

		/// <summary>
		/// The portrait type.
		/// </summary>
		[ORKEditorInfo(ORKDataType.PortraitType)]
		[ORKEditorHelp("Portrait Type", "Select the portrait type that will be displayed.\nIf the speaker doesn't have the selected type, no portrait will be displayed.", "")]
		[ORKEditorLayout("speakerPortrait", true)]
		public int portraitType;

		/// <summary>
		/// Use a custom portrait position.
		/// </summary>
		[ORKEditorHelp("Own Position", "Overrides the default, GUI box and combatant/actor portrait position settings.", "")]
		public bool ownPortraitPosition;
		/// <summary>
		/// The custom portrait position.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("ownPortraitPosition", true, endGroups=3, autoInit = true, endCheckGroup = true)]
		public PortraitPosition portraitPosition;

		/// <summary>
		/// Output message to console.
		/// </summary>
		[ORKEditorHelp("Output to Console", "The message will also be printed to the console.", "")]
		[ORKEditorInfo(separator=true, labelText="Message Settings")]
		public bool outputToConsole;
		/// <summary>
		/// The console type id.
		/// </summary>
		[ORKEditorHelp("Console Type", "Select the console type the message will be displayed in.", "")]
		[ORKEditorInfo(ORKDataType.ConsoleType)]
		[ORKEditorLayout("outputToConsole", true, endCheckGroup = true)]
		public int consoleTypeID;

		/// <summary>
		/// Enable an audio clip.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Audio Options")]
		[ORKEditorHelp("Play Audio", "Play an audio clip when displaying the dialogue.", "")]
		public bool useAudio;
		/// <summary>
		/// The audio clip id.
		/// </summary>
		[ORKEditorInfo(isTabPopup=true, tabPopupID=3)]
		[ORKEditorHelp("Audio Clip", "Select the audio clip that will be played.", "")]
		[ORKEditorLayout("useAudio", true)]
		public int clipID;
		/// <summary>
		/// Stops playing, once the dialogue closes.
		/// </summary>
		[ORKEditorHelp("Stop On Close", "Closing the dialogue will stop the playback.", "")]
		public bool stopAudio = true;

		/// <summary>
		/// Play the audio clip on the actor.
		/// </summary>
		[ORKEditorHelp("On Speaker", "The audio clip will be played on the object of the speaker.\nIf disabled, the audio clip will be played at the ORK object (e.g. like the cursor/accept sounds - use non 3D audio clips if you don't hear anything).", "")]
		[ORKEditorLayout("useSpeaker", true)]
		public bool onSpeaker;
		/// <summary>
		/// The child name used to play the audio.
		/// </summary>
		[ORKEditorHelp("On Child", "A child object of the speaker is used for to play the audio clip (e.g. Path/to/Child).\nLeave empty if you don't want to use a child object.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("onSpeaker", true, endGroups=2, endCheckGroup = true)]
		public string childName = string.Empty;
		/// <summary>
		/// The play audio settings.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public PlayAudioSettings audio;

		/// <summary>
		/// Allow to cancel a choice dialogue.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Choice Settings")]
		[ORKEditorHelp("Allow Cancel", "The choice can be canceled using the cancel button.", "")]
		[ORKEditorLayout("type", DialogueType.Choice, setDefault=true, defaultValue=false)]
		public bool allowCancel;
		/// <summary>
		/// Next event step if the dialogue is canceled.
		/// </summary>
		[ORKEditorInfo(hide=true)]
		[ORKEditorLayout("allowCancel", true, setDefault=true, defaultValue=-1, endCheckGroup=true)]
		public int cancelNext = -1;

		/// <summary>
		/// Evaluated against the event when shown to pick the initially selected choice.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Default Selection")]
		[ORKEditorLayout(autoInit = true)]
		public EventInteger defaultSelection;

		/// <summary>
		/// The message of the dialogue.
		/// </summary>
		[ORKEditorArray(foldout=true, languageFoldout=true, dataType=ORKDataType.Language)]
		[ORKEditorInfo(isTextArea=true, textAreaType=1)]
		[ORKEditorHelp("Message", "The text displayed in the dialogue.", "")]
		public string[] message = ArrayHelper.CreateArray<string>(ORK.Languages.Count, string.Empty);

		/// <summary>
		/// The choice options.
		/// </summary>
		[ORKEditorArray(false, "Add Choice", "Adds a choice to this dialogue.", "",
			"Remove", "Removes this choice from the dialogue.", "", isCopy=true, isMove=true,
			foldout=true, foldoutText=new string[]{"Choice", "Define the text/icon of the choice.\nAlso each choice can be bound to certain variable conditions, if the conditions aren't met, the choice wont be displayed.", ""}
		)]
		[ORKEditorLayout(autoInit=true, endCheckGroup=true)]
		public ChoiceOption[] choiceOption;

		/// <summary>
		/// Blocks the accept button.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Auto Close Settings")]
		[ORKEditorLayout("type", DialogueType.AutoClose)]
		[ORKEditorHelp("Block Accept Button", "The accept button is blocked - the dialogue will only close after it's time ran up.", "")]
		public bool blockAccept = false;

		/// <summary>
		/// After the audio clip has finished playing.
		/// </summary>
		[ORKEditorLayout("useAudio", true, endCheckGroup = true, setDefault = true, defaultValue = false)]
		[ORKEditorHelp("After Audio", "The dialogue closes after the audio clip finished playing once.", "")]
		public bool afterAudio;

		/// <summary>
		/// The time after the dialogue closes automatically.
		/// </summary>
		[ORKEditorLayout("afterAudio", false, endCheckGroup = true)]
		[ORKEditorLimit(0, false)]
		[ORKEditorHelp("Close After (s)", "The time in seconds until the dialogue closes automatially.", "")]
		public float time = 0.0f;

		/// <summary>
		/// Auto close only: keeps the event waiting until the dialogue closed.
		/// </summary>
		[ORKEditorHelp("Wait", "Wait until the dialogue closed before the next step is executed.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool wait;

		/// <summary>
		/// Runtime state for one showing, reset in Show(BaseEvent, int).
		/// </summary>
		private GUIBox box;
		private int current = -1;
		private bool canceled;

		private ChoiceContent[] choices;
		private int[] choiceActions;

		private GameObject playedAt;
		private GameObject shownAt;
		private bool checkActorObject;

		private BaseEvent baseEvent;

		/// <summary>
		/// Calls the dialogue's tick.
		/// </summary>
		/// <returns><c>true</c>, if event should be paused, <c>false</c> otherwise.</returns>
		/// <param name="origin">The GUIBox this dialogue is contained in.</param>
		public bool Tick(GUIBox origin)
		{
			// Runs while the actor object has not been found yet, so a dialogue shown before the
			// actor's object exists attaches to it once it appears.
			if (this.checkActorObject && this.shownAt == null)
			{
				List<GameObject> objects = this.baseEvent.GetActorObject(this.actorID);
				for (int i = 0; i < objects.Count; i++)
				{
					if (objects[i] != null)
					{
						this.box.BaseOffset = this.posOff;
						this.shownAt = TransformHelper.GetChildObject(this.posChildName, objects[i]);
						this.box.AtObject = this.shownAt;
						break;
					}
				}
			}
			// Never pauses the event.
			return false;
		}

		public bool ShowOKButton(GUIBox origin)
		{
			// The accept button is hidden only for auto close dialogues that block accept.
			return !DialogueType.AutoClose.Equals(this.type) || !this.blockAccept;
		}

		public bool ShowCancelButton(GUIBox origin)
		{
			return this.allowCancel;
		}

		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// Shows the choice.
		/// </summary>
		/// <param name="baseEvent">The event calling the show method.</param>
		/// <param name="next">The event step to progress when choice ended.</param>
		public void Show(BaseEvent baseEvent, int next)
		{
			// Clears state from a previous showing, since the same instance is reused each time
			// the step runs.
			this.playedAt = null;
			this.shownAt = null;
			this.checkActorObject = false;
			this.baseEvent = baseEvent;
			// current starts as the step to continue with; choice selection or cancel may
			// overwrite it before Closed.
			this.current = next;
			this.canceled = false;
			this.Show();
		}

		/// <summary>
		/// Shows the dialogue.
		/// </summary>
		public void Show()
		{
			// Local copy so that afterAudio can replace the close time with the clip length
			// without changing the configured time.
			float time = this.time;
			//Audio
			if (this.useAudio)
			{
				AudioClip audioClip = this.baseEvent.GetAudioClip(this.clipID);
				if (audioClip != null)
				{
					if (this.useSpeaker && this.onSpeaker)
					{
						List<GameObject> objects = this.baseEvent.GetActorObject(this.actorID);
						if (objects.Count > 0)
						{
							this.playedAt = TransformHelper.GetChildObject(this.childName, objects[0]);
						}
					}
					else
					{
						// Without a speaker object the clip plays on the ORK object, where 3D
						// clips may be inaudible.
						this.playedAt = ORKCore.Instance.GameObject;
					}
					if (this.playedAt != null)
					{
						float newTime = this.audio.PlayAudio(this.playedAt, audioClip);
						// With afterAudio the box closes after the value returned by PlayAudio
						// instead of the configured time; if no clip plays, the configured time is
						// used.
						if (this.afterAudio)
						{
							time = newTime;
						}
					}
				}
			}
			//Create the dialogue.
			this.box = ORK.GUIBoxes.Create(this.guiBoxID);
			// Registered with the event so Closed can remove it again.
			this.baseEvent.AddGUIBox(this.box);
			// Choices must exist before the content is built, because DialogueContent receives
			// this.choices.
			this.CreateChoices();

			if (DialogueType.AutoClose.Equals(this.type))
			{
				// The second argument allows closing by accept unless blockAccept is set.
				this.box.CloseAfter(time, !this.blockAccept);
				if (!this.wait)
				{
					// Without wait the event continues right away while the box stays open until
					// it closes itself.
					this.baseEvent.StepFinished(this.current);
				}
			}
			else if (DialogueType.Message.Equals(this.type) && !this.waitClose)
			{
				this.baseEvent.StepFinished(this.current);
			}
			// Uses the message of the current game language after actor placeholders are replaced.
			string newMessage = TextHelper.ReplaceActorSpecials(this.message[ORK.Game.Language], this.baseEvent);
			if (this.outputToConsole)
			{
				ORK.Game.Console.AddLine(newMessage, this.consoleTypeID);
			}
			this.box.Content = new DialogueContent(
				newMessage,
				this.useSpeaker && this.speakerName ? this.baseEvent.GetActorName(this.actorID) : string.Empty,
				this.choices, this, this.defaultSelection != null ? this.defaultSelection.GetValue(this.baseEvent) : 0,
				this.useSpeaker && this.speakerPortrait ? this.baseEvent.GetActorPortrait(this.actorID, this.portraitType) : null);
			if (this.useSpeaker)
			{
				if (this.speakerPortrait && this.ownPortraitPosition)
				{
					this.box.Content.setPortraitPosition = this.portraitPosition;
				}
				if (this.atActorPosition)
				{
					// Enables the per-tick lookup in Tick, so the box attaches to the actor's object
					// once it appears if it isn't found now.
					this.checkActorObject = true;
					List<GameObject> objects = this.baseEvent.GetActorObject(this.actorID);
					for (int i = 0; i < objects.Count; i++)
					{
						if (objects[i] != null)
						{
							this.box.BaseOffset = this.posOff;
							this.shownAt = TransformHelper.GetChildObject(this.posChildName, objects[i]);
							this.box.AtObject = this.shownAt;
							break;
						}
					}
				}
			}
			// Starts showing the box only after content and position are set.
			this.box.InitIn();
		}

		public void FocusGained(GUIBox origin)
		{

		}

		public void FocusLost(GUIBox origin)
		{

		}

		public void Closed(GUIBox origin)
		{
			this.baseEvent.RemoveGUIBox(this.box);
			this.box = null;
			// A cancel already set current to cancelNext, and with no available choices current
			// still holds the step passed to Show, so neither case reads an option.
			if (DialogueType.Choice.Equals(this.type) && !this.canceled && this.choices.Length > 0)
			{
				// current holds the index into choiceOption here, because ChoiceSelected mapped
				// the shown index through choiceActions; the item is added before current is
				// replaced by that option's next step.
				if (this.choiceOption[this.current].addItem)
				{
					this.choiceOption[this.current].item.Add(ORK.Game.ActiveGroup.Inventory, true, true, true);
				}
				this.current = this.choiceOption[this.current].next;
			}
			// Stops whatever AudioSource is on the object the clip was played on, which may also
			// stop other audio playing there.
			if (this.stopAudio && this.playedAt != null)
			{
				AudioSource audioSource = this.playedAt.GetComponent<AudioSource>();
				if (audioSource != null)
				{
					audioSource.Stop();
				}
			}
			// These conditions are the complement of the early StepFinished calls in Show, so the
			// event step finishes exactly once: auto close without wait and message without
			// waitClose finished when shown.
			if ((DialogueType.AutoClose.Equals(this.type) && this.wait) || (DialogueType.Message.Equals(this.type) && this.waitClose) || DialogueType.Choice.Equals(this.type))
			{
				this.baseEvent.StepFinished(this.current);
			}
		}

		public void CreateChoices()
		{
			if (DialogueType.Choice.Equals(this.type))
			{
				List<ChoiceContent> newContent = new List<ChoiceContent>();
				List<int> newActions = new List<int>();
				for (int i = 0; i < this.choiceOption.Length; i++)
				{
					// Options failing their conditions are left out, so shown indices and option
					// indices differ; choiceActions keeps the mapping.
					if (this.choiceOption[i].Available(this.baseEvent))
					{
						newContent.Add(this.choiceOption[i].GetContent(this.baseEvent));
						newActions.Add(i);
					}
				}
				this.choices = newContent.ToArray();
				this.choiceActions = newActions.ToArray();
			}
		}

		public void ChoiceSelected(int index, GUIBox origin)
		{
			if (DialogueType.Choice.Equals(this.type))
			{
				// The box reports an index into the filtered choices list; choiceActions maps it
				// back to the choiceOption index, e.g. if options 0 and 2 are available, shown
				// index 1 becomes option 2.
				this.current = this.choiceActions[index];
			}
			this.box.InitOut();
		}

		public void SelectionChanged(int index, GUIBox origin)
		{

		}

		public void Canceled(GUIBox origin)
		{
			// Cancel is ignored unless this is a choice dialogue that allows canceling.
			if (DialogueType.Choice.Equals(this.type) && this.allowCancel)
			{
				origin.Audio.PlayCancel();
				// The cancel step replaces current and canceled makes Closed skip the option's
				// item and next step.
				this.current = this.cancelNext;
				this.canceled = true;
				this.box.InitOut();
			}
		}
	}
}
