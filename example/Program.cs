// Plays the engine and the player: makes the scene, adds the event's start component, then
// runs frames with the keys pressed in them and prints what the open GUI boxes show.
using System;
using System.Collections.Generic;
using UnityEngine;
using ORKFramework;
using ORKFramework.Events;

public static class Program
{
	public static void Main()
	{
		GameObject hero = new GameObject("Hero");
		// The message's posChildName is "Head", so its box is placed at this child of the Hero
		// actor's object, offset by posOff.
		new GameObject("Head").transform.SetParent(hero.transform);

		DialogueChoice message = new DialogueChoice();
		message.message[0] = "Welcome, traveller. I am <actor=0>.";
		message.useSpeaker = true;
		message.speakerName = true;
		message.atActorPosition = true;
		message.posChildName = "Head";
		message.posOff = new Vector2(0, 1.5f);

		DialogueChoice choice = new DialogueChoice();
		choice.type = DialogueType.Choice;
		choice.message[0] = "What will you take?";
		choice.allowCancel = true;
		choice.cancelNext = 2;
		choice.choiceOption = new ChoiceOption[] { new ChoiceOption(), new ChoiceOption(), new ChoiceOption() };
		choice.choiceOption[0].text[0] = "A potion";
		choice.choiceOption[0].addItem = true;
		choice.choiceOption[0].item.itemID = 1;
		choice.choiceOption[0].next = 2;
		choice.choiceOption[1].text[0] = "The key to the secret door";
		// No "doorFound" is set in ORK.Game.Variables, so this option is hidden and the box lists
		// two choices.
		choice.choiceOption[1].variableKey = "doorFound";
		choice.choiceOption[2].text[0] = "Nothing";
		choice.choiceOption[2].next = 2;

		DialogueChoice farewell = new DialogueChoice();
		farewell.type = DialogueType.AutoClose;
		farewell.message[0] = "Farewell, <actor=0> waves.";
		farewell.time = 1;
		farewell.wait = true;

		EventStarter starter = new GameObject("Event").AddComponent<EventStarter>();
		BaseEvent baseEvent = starter.startEvent;
		baseEvent.actors.Add(new EventActor { name = "Hero" });
		baseEvent.steps.Add(new EventStep { dialogue = message, next = 1 });
		baseEvent.steps.Add(new EventStep { dialogue = choice, next = 2 });
		baseEvent.steps.Add(new EventStep { dialogue = farewell, next = 3 });

		starter.Start();
		// Frame 1's Return accepts the message. With two visible choices the two DownArrows wrap
		// the selection 0 → 1 → 0, so frame 4's Return takes the potion.
		KeyCode[][] frames = {
			new KeyCode[0], new[] { KeyCode.Return }, new[] { KeyCode.DownArrow }, new[] { KeyCode.DownArrow },
			new[] { KeyCode.Return }, new KeyCode[0], new KeyCode[0], new KeyCode[0] };
		for (int frame = 0; frame < frames.Length; frame++)
		{
			// Set before Update, since GUIBox.Tick counts close times down by Time.deltaTime. At
			// 0.4 s a frame the farewell's 1 s runs out in its third ticked frame: 1 - 0.4 - 0.4 -
			// 0.4 = -0.2.
			Time.deltaTime = 0.4f;
			// Replaced every frame, so a key counts as pressed in its own frame only.
			Input.keysDown = frames[frame];
			starter.Update();
			Console.WriteLine("Frame " + frame + ", keys [" + string.Join(", ", frames[frame]) + "]:");
			foreach (GUIBox box in baseEvent.boxes)
			{
				DialogueContent content = box.Content;
				Console.WriteLine("  box at " + (box.AtObject != null ? box.AtObject.name : "its own position") +
					" + (" + box.BaseOffset.x + ", " + box.BaseOffset.y + "): " +
					(content.name.Length > 0 ? content.name + ": " : "") + content.message);
				for (int i = 0; content.choices != null && i < content.choices.Length; i++)
				{
					Console.WriteLine("    " + (i == content.selection ? "> " : "  ") + content.choices[i].text);
				}
			}
			foreach (KeyValuePair<int, int> item in ORK.Game.ActiveGroup.Inventory.items)
			{
				Console.WriteLine("  inventory: item " + item.Key + " x" + item.Value);
			}
			Console.WriteLine("  event running: " + baseEvent.IsRunning);
		}

		// GetCostString names each cost by ORK.StatusValues[statusID], so both names must be added
		// first; a missing one throws ArgumentOutOfRangeException.
		ORK.StatusValues.AddRange(new[] { "Experience", "Skill Points" });
		AbilityLeaf leaf = new AbilityLeaf();
		leaf.abilityID = 4;
		// With 45 Experience the requirement is met (45 ≥ 30). Paying leaves 45 - 30 = 15 and 3 -
		// 2 = 1, and 15 < 30 no longer meets it.
		leaf.learnCost = new LearnCost[] { new LearnCost { statusID = 0, value = 30 }, new LearnCost { statusID = 1, value = 2 } };
		leaf.learnRequirement = new StatusRequirement[] { new StatusRequirement { statusID = 0, value = 30 } };
		Combatant combatant = new Combatant();
		combatant.status[0] = 45;
		combatant.status[1] = 3;
		Console.WriteLine("Leaf: can learn: " + (leaf.CanLearn(combatant) ? "yes" : "no") + ", costs: " + leaf.GetCostString(combatant));
		leaf.Learn(combatant);
		AbilityShortcut shortcut = (AbilityShortcut)leaf.GetShortcut(combatant);
		Console.WriteLine("Learned: Experience " + combatant.GetStatus(0) + ", Skill Points " + combatant.GetStatus(1) +
			", shortcut: " + (shortcut != null ? "ability " + shortcut.abilityID : "none") +
			", can learn again: " + (leaf.CanLearn(combatant) ? "yes" : "no"));
	}
}
