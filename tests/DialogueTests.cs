using System.Collections.Generic;
using ORKFramework;
using ORKFramework.Events;
using UnityEngine;
using Xunit;

public class DialogueTests
{
	private static DialogueChoice Dialogue(DialogueType type, string message)
	{
		DialogueChoice dialogue = new DialogueChoice();
		dialogue.type = type;
		dialogue.message[0] = message;
		return dialogue;
	}

	private static DialogueChoice Choice(params string[] variableKeys)
	{
		DialogueChoice dialogue = Dialogue(DialogueType.Choice, "Choose");
		dialogue.choiceOption = new ChoiceOption[variableKeys.Length];
		for (int i = 0; i < variableKeys.Length; i++)
		{
			dialogue.choiceOption[i] = new ChoiceOption { variableKey = variableKeys[i], next = i + 1 };
			dialogue.choiceOption[i].text[0] = "Option " + i;
		}
		return dialogue;
	}

	private static EventStarter Start(string actor, params DialogueChoice[] steps)
	{
		EventStarter starter = Event(actor, steps);
		starter.Start();
		return starter;
	}

	/// <summary>
	/// An event whose step i shows steps[i] and goes on at i + 1, with actor 0 named actor.
	/// </summary>
	private static EventStarter Event(string actor, params DialogueChoice[] steps)
	{
		// A fresh GameHandler per event keeps variables, inventory and console lines from leaking
		// between tests. The stub scene keeps every object made, and GameObject.Find gives the
		// first one with a name, so each test that makes actor objects uses its own names.
		ORK.Game = new GameHandler();
		EventStarter starter = new GameObject("Event").AddComponent<EventStarter>();
		starter.startEvent.actors.Add(new EventActor { name = actor });
		for (int i = 0; i < steps.Length; i++)
		{
			starter.startEvent.steps.Add(new EventStep { dialogue = steps[i], next = i + 1 });
		}
		return starter;
	}

	private static void Frame(EventStarter starter, float deltaTime, params KeyCode[] keys)
	{
		Time.deltaTime = deltaTime;
		Input.keysDown = keys;
		starter.Update();
	}

	private static List<GUIBox> Boxes(EventStarter starter)
	{
		return starter.startEvent.boxes;
	}

	private static string Shown(EventStarter starter)
	{
		// The newest box is the one that gets keys.
		return Boxes(starter).Count > 0 ? Boxes(starter)[Boxes(starter).Count - 1].Content.message : null;
	}

	[Fact]
	public void MessageReplacesActorAndGoesOnAfterAccept()
	{
		DialogueChoice message = Dialogue(DialogueType.Message, "Hello, <actor=0>!");
		message.outputToConsole = true;
		message.consoleTypeID = 2;
		EventStarter starter = Start("Ann", message, Dialogue(DialogueType.Message, "Next"));
		Frame(starter, 0.1f);
		Assert.Equal("Hello, Ann!", Shown(starter));
		// Console lines are (typeID, text) pairs.
		Assert.Equal(new KeyValuePair<int, string>(2, "Hello, Ann!"), ORK.Game.Console.lines[0]);
		Frame(starter, 0.1f, KeyCode.Return);
		Assert.Equal("Next", Shown(starter));
		// The accepted box closed, so only the next step's box is left.
		Assert.Single(Boxes(starter));
	}

	[Fact]
	public void ChoiceAddsItemAndGoesOnAtOptionNext()
	{
		DialogueChoice choice = Choice("", "", "");
		choice.choiceOption[2].addItem = true;
		choice.choiceOption[2].item.itemID = 7;
		EventStarter starter = Start("Ann", choice, Dialogue(DialogueType.Message, "First"),
			Dialogue(DialogueType.Message, "Second"), Dialogue(DialogueType.Message, "Third"));
		Assert.Equal(new[] { "Option 0", "Option 1", "Option 2" }, System.Array.ConvertAll(Boxes(starter)[0].Content.choices, c => c.text));
		// Up from 0 wraps to the last of three options: (0 + 2) % 3 = 2.
		Frame(starter, 0.1f, KeyCode.UpArrow);
		Assert.Equal(2, Boxes(starter)[0].Content.selection);
		Frame(starter, 0.1f, KeyCode.Return);
		// Option 2's next is 3, so step 3 shows "Third" and steps 1 and 2 are skipped.
		Assert.Equal("Third", Shown(starter));
		Assert.Equal(1, ORK.Game.ActiveGroup.Inventory.items[7]);
	}

	[Fact]
	public void CancelPlaysCancelSoundAndGoesOnAtCancelNext()
	{
		AudioClip cancel = new AudioClip();
		ORK.GUIBoxes.audio[0].cancelClip = cancel;
		DialogueChoice choice = Choice("");
		choice.allowCancel = true;
		choice.cancelNext = 2;
		EventStarter starter = Start("Ann", choice, Dialogue(DialogueType.Message, "First"), Dialogue(DialogueType.Message, "Canceled"));
		Frame(starter, 0.1f, KeyCode.Escape);
		// Reset before the asserts, so a failing assert can't leave the static clip set for later
		// tests.
		ORK.GUIBoxes.audio[0].cancelClip = null;
		Assert.Equal("Canceled", Shown(starter));
		// The cancel sound plays on the shared core object, so its AudioSource holds the last
		// cancel clip.
		Assert.Same(cancel, ORKCore.Instance.GameObject.GetComponent<AudioSource>().clip);
		Assert.Empty(ORK.Game.ActiveGroup.Inventory.items);
	}

	[Fact]
	public void AutoCloseClosesAfterTimeThenGoesOn()
	{
		DialogueChoice autoClose = Dialogue(DialogueType.AutoClose, "Bye");
		autoClose.time = 1;
		autoClose.wait = true;
		EventStarter starter = Start("Ann", autoClose);
		// 1 - 0.6 leaves 0.4, so the box is still open.
		Frame(starter, 0.6f);
		Assert.True(starter.startEvent.IsRunning);
		// 0.4 - 0.6 = -0.2 closes it. With wait, the event ends only then.
		Frame(starter, 0.6f);
		Assert.Empty(Boxes(starter));
		Assert.False(starter.startEvent.IsRunning);
	}

	[Fact]
	public void AutoCloseWithoutWaitGoesOnAtOnceAndAcceptClosesIt()
	{
		DialogueChoice autoClose = Dialogue(DialogueType.AutoClose, "Bye");
		autoClose.time = 10;
		EventStarter starter = Start("Ann", autoClose);
		// Without wait the event ends at Start while its box stays open.
		Assert.False(starter.startEvent.IsRunning);
		// The box has no choices, so Return closes it.
		Frame(starter, 0.1f, KeyCode.Return);
		Assert.Empty(Boxes(starter));
	}

	[Fact]
	public void SpeakerNamePortraitPlaceAndAudio()
	{
		GameObject speaker = new GameObject("Speaker");
		GameObject voice = new GameObject("Voice");
		voice.transform.SetParent(speaker.transform);
		AudioClip clip = new AudioClip();
		Texture portrait = new Texture();
		DialogueChoice message = Dialogue(DialogueType.Message, "Hi");
		message.useSpeaker = true;
		message.speakerName = true;
		message.speakerPortrait = true;
		message.portraitType = 1;
		message.atActorPosition = true;
		message.posChildName = "Body/Head";
		message.posOff = new Vector2(0, 2);
		message.useAudio = true;
		message.onSpeaker = true;
		message.childName = "Voice";
		// Built with Event, not Start, so the portrait and clip are in place before the step
		// shows.
		EventStarter starter = Event("Speaker", message);
		starter.startEvent.actors[0].portraits[1] = portrait;
		starter.startEvent.audioClips.Add(clip);
		starter.Start();
		GUIBox box = Boxes(starter)[0];
		Assert.Equal("Speaker", box.Content.name);
		Assert.Same(portrait, box.Content.portrait);
		// Body/Head doesn't exist yet, so the box has no object until a frame finds it.
		Assert.Null(box.AtObject);
		GameObject body = new GameObject("Body");
		body.transform.SetParent(speaker.transform);
		GameObject head = new GameObject("Head");
		head.transform.SetParent(body.transform);
		// The child is looked up again on this frame, so the one made after Start is found.
		Frame(starter, 0.1f);
		Assert.Same(head, box.AtObject);
		Assert.Equal(2, box.BaseOffset.y);
		// childName "Voice" puts the audio on that child of the speaker.
		AudioSource source = voice.GetComponent<AudioSource>();
		Assert.True(source.isPlaying);
		Assert.Same(clip, source.clip);
		Frame(starter, 0.1f, KeyCode.Return);
		// The stub's isPlaying stays true until Stop, so false here shows that closing the box
		// stopped the clip.
		Assert.False(source.isPlaying);
	}

	[Fact]
	public void AtActorPositionAttachesOnceTheActorsObjectAppears()
	{
		DialogueChoice message = Dialogue(DialogueType.Message, "Hi");
		message.useSpeaker = true;
		message.atActorPosition = true;
		EventStarter starter = Start("Latecomer", message);
		Frame(starter, 0.1f);
		// Made after the first frame; the next frame attaches the box to it.
		GameObject latecomer = new GameObject("Latecomer");
		Frame(starter, 0.1f);
		Assert.Same(latecomer, Boxes(starter)[0].AtObject);
	}

	[Fact]
	public void HiddenOptionDoesNotShiftNext()
	{
		EventStarter starter = Start("Ann", Choice("notSet", ""), Dialogue(DialogueType.Message, "First"), Dialogue(DialogueType.Message, "Second"));
		// "notSet" isn't in the fresh Variables, so option 0 is hidden.
		Assert.Single(Boxes(starter)[0].Content.choices);
		Frame(starter, 0.1f, KeyCode.Return);
		// The one shown choice is option 1, whose next is 2, so hiding option 0 doesn't shift it.
		Assert.Equal("Second", Shown(starter));
	}

	[Fact]
	public void CancelIgnoredWhenNotAllowed()
	{
		EventStarter starter = Start("Ann", Choice(""));
		Frame(starter, 0.1f, KeyCode.Escape);
		Assert.Equal("Choose", Shown(starter));
	}

	[Fact]
	public void MessageWithoutWaitCloseGoesOnAtOnce()
	{
		DialogueChoice message = Dialogue(DialogueType.Message, "First");
		message.waitClose = false;
		EventStarter starter = Start("Ann", message, Dialogue(DialogueType.Message, "Second"));
		// With waitClose false both steps open at Start.
		Assert.Equal(new[] { "First", "Second" }, Boxes(starter).ConvertAll(box => box.Content.message));
		Frame(starter, 0.1f, KeyCode.Return);
		// Return goes to the newest box, "Second", which closes and leaves "First".
		Assert.Equal("First", Shown(starter));
		Assert.Single(Boxes(starter));
	}

	[Fact]
	public void AfterAudioClosesAfterTheClipsLength()
	{
		DialogueChoice autoClose = Dialogue(DialogueType.AutoClose, "Bye");
		autoClose.time = 10;
		autoClose.useAudio = true;
		autoClose.afterAudio = true;
		autoClose.wait = true;
		EventStarter starter = Event("Ann", autoClose);
		// The clip's 1 s, not the time of 10, sets the close time.
		starter.startEvent.audioClips.Add(new AudioClip { length = 1 });
		starter.Start();
		// 1.1 > 1, so the box closes within one frame.
		Frame(starter, 1.1f);
		Assert.Empty(Boxes(starter));
	}

	[Fact]
	public void BlockAcceptKeepsAcceptFromClosing()
	{
		DialogueChoice autoClose = Dialogue(DialogueType.AutoClose, "Bye");
		autoClose.time = 10;
		autoClose.blockAccept = true;
		EventStarter starter = Start("Ann", autoClose);
		// With blockAccept, Return leaves the box open.
		Frame(starter, 0.1f, KeyCode.Return);
		Assert.Single(Boxes(starter));
	}
}
