using System.Collections.Generic;
using UnityEngine;

namespace ORKFramework
{
	/// <summary>
	/// The calls a GUI box makes on the one that shows it.
	/// </summary>
	public interface IChoiceSimple
	{
		/// <summary>
		/// Called each frame; <c>true</c> pauses the box's closing and keys for this frame.
		/// </summary>
		bool Tick(GUIBox origin);

		bool ShowOKButton(GUIBox origin);

		bool ShowCancelButton(GUIBox origin);

		bool IsOKButtonActive(GUIBox origin);

		bool IsCancelButtonActive(GUIBox origin);

		void Closed(GUIBox origin);
	}

	/// <summary>
	/// The calls a GUI box with a list of choices makes on the one that shows it.
	/// </summary>
	public interface IChoice : IChoiceSimple
	{
		void ChoiceSelected(int index, GUIBox origin);

		void SelectionChanged(int index, GUIBox origin);

		void Canceled(GUIBox origin);
	}

	/// <summary>
	/// The GUI boxes set up in the project, by GUI box ID.
	/// </summary>
	public class GUIBoxSettings
	{
		public List<GUIBoxAudio> audio = new List<GUIBoxAudio> { new GUIBoxAudio() };

		public GUIBox Create(int guiBoxID)
		{
			return new GUIBox(this.audio[guiBoxID]);
		}
	}

	/// <summary>
	/// The sounds of a GUI box.
	/// </summary>
	public class GUIBoxAudio
	{
		public AudioClip cancelClip;

		/// <summary>
		/// Plays the cancel clip on the core's object, if one is set.
		/// </summary>
		public void PlayCancel()
		{
			if (this.cancelClip != null)
			{
				new PlayAudioSettings().PlayAudio(ORKCore.Instance.GameObject, this.cancelClip);
			}
		}
	}

	/// <summary>
	/// A box showing a dialogue's content, which passes the player's keys to it.
	/// Drawing it is the engine renderer's work.
	/// </summary>
	public class GUIBox
	{
		/// <summary>
		/// The offset added to the position of <see cref="AtObject"/>.
		/// </summary>
		public Vector2 BaseOffset;

		/// <summary>
		/// The object the box is shown at, or null for the box's own position.
		/// </summary>
		public GameObject AtObject;

		public DialogueContent Content;

		public GUIBoxAudio Audio;

		private bool shown;
		private bool closeAfter;
		private float closeTime;
		private bool acceptClose = true;

		public GUIBox(GUIBoxAudio audio)
		{
			this.Audio = audio;
		}

		/// <summary>
		/// Closes the box after time seconds; acceptClose lets the accept key close it before.
		/// </summary>
		public void CloseAfter(float time, bool acceptClose)
		{
			this.closeAfter = true;
			this.closeTime = time;
			this.acceptClose = acceptClose;
		}

		/// <summary>
		/// Shows the box, once its content is set.
		/// </summary>
		public void InitIn()
		{
			this.shown = true;
		}

		/// <summary>
		/// Closes the box and tells its content.
		/// </summary>
		public void InitOut()
		{
			if (this.shown)
			{
				this.shown = false;
				this.Content.choice.Closed(this);
			}
		}

		/// <summary>
		/// Called each frame by the event: counts the close time down and, if the box has the
		/// keys, reads accept, cancel and the selection keys.
		/// </summary>
		public void Tick(bool hasKeys)
		{
			IChoice choice = this.Content.choice;
			if (!this.shown || choice.Tick(this))
			{
				return;
			}
			if (this.closeAfter)
			{
				this.closeTime -= Time.deltaTime;
				if (this.closeTime <= 0)
				{
					this.InitOut();
					return;
				}
			}
			if (!hasKeys)
			{
				return;
			}
			int count = this.Content.choices != null ? this.Content.choices.Length : 0;
			if (Input.GetKeyDown(KeyCode.Return) && this.acceptClose &&
				choice.ShowOKButton(this) && choice.IsOKButtonActive(this))
			{
				if (count > 0)
				{
					choice.ChoiceSelected(this.Content.selection, this);
				}
				else
				{
					this.InitOut();
				}
			}
			else if (Input.GetKeyDown(KeyCode.Escape) && choice.ShowCancelButton(this) && choice.IsCancelButtonActive(this))
			{
				choice.Canceled(this);
			}
			else if (count > 0 && (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow)))
			{
				this.Content.selection = (this.Content.selection + (Input.GetKeyDown(KeyCode.UpArrow) ? count - 1 : 1)) % count;
				choice.SelectionChanged(this.Content.selection, this);
			}
		}
	}

	/// <summary>
	/// What a dialogue's GUI box shows, and who it reports the player's choice to.
	/// </summary>
	public class DialogueContent
	{
		public string message;
		public string name;
		public ChoiceContent[] choices;
		public IChoice choice;
		public int selection;
		public Texture portrait;

		/// <summary>
		/// Overrides the portrait position of the box and the speaker, if set.
		/// </summary>
		public PortraitPosition setPortraitPosition;

		public DialogueContent(string message, string name, ChoiceContent[] choices, IChoice choice, int selection, Texture portrait)
		{
			this.message = message;
			this.name = name;
			this.choices = choices;
			this.choice = choice;
			this.selection = selection;
			this.portrait = portrait;
		}
	}

	/// <summary>
	/// The text of one choice in a GUI box.
	/// </summary>
	public class ChoiceContent
	{
		public string text;

		public ChoiceContent(string text)
		{
			this.text = text;
		}
	}

	/// <summary>
	/// Where a portrait is shown on the screen.
	/// </summary>
	public class PortraitPosition
	{
		public Vector2 position;
	}
}
