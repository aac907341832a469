using System.Collections.Generic;
using UnityEngine;

namespace ORKFramework.Events
{
	/// <summary>
	/// An event: runs its steps one after another, each showing a dialogue, and ticks the GUI
	/// boxes its steps open.
	/// </summary>
	public class BaseEvent
	{
		public List<EventActor> actors = new List<EventActor>();

		public List<AudioClip> audioClips = new List<AudioClip>();

		public List<EventStep> steps = new List<EventStep>();

		/// <summary>
		/// The open GUI boxes, the newest last.
		/// </summary>
		public List<GUIBox> boxes = new List<GUIBox>();

		public bool IsRunning;

		public void Start()
		{
			this.IsRunning = true;
			this.StepFinished(0);
		}

		/// <summary>
		/// Runs the step at index next, or ends the event when there is none.
		/// </summary>
		public void StepFinished(int next)
		{
			if (next >= 0 && next < this.steps.Count)
			{
				this.steps[next].dialogue.Show(this, this.steps[next].next);
			}
			else
			{
				this.IsRunning = false;
			}
		}

		/// <summary>
		/// Ticks the open GUI boxes; only the newest gets the player's keys.
		/// </summary>
		public void Tick()
		{
			GUIBox[] open = this.boxes.ToArray();
			for (int i = 0; i < open.Length; i++)
			{
				open[i].Tick(i == open.Length - 1);
			}
		}

		public void AddGUIBox(GUIBox box)
		{
			this.boxes.Add(box);
		}

		public void RemoveGUIBox(GUIBox box)
		{
			this.boxes.Remove(box);
		}

		/// <summary>
		/// The scene's objects of the actor.
		/// </summary>
		public List<GameObject> GetActorObject(int actorID)
		{
			List<GameObject> objects = new List<GameObject>();
			GameObject found = GameObject.Find(this.actors[actorID].name);
			if (found != null)
			{
				objects.Add(found);
			}
			return objects;
		}

		public string GetActorName(int actorID)
		{
			return this.actors[actorID].name;
		}

		/// <summary>
		/// The actor's portrait of the portrait type, or null when it has none.
		/// </summary>
		public Texture GetActorPortrait(int actorID, int portraitType)
		{
			Texture portrait;
			this.actors[actorID].portraits.TryGetValue(portraitType, out portrait);
			return portrait;
		}

		public AudioClip GetAudioClip(int clipID)
		{
			return this.audioClips[clipID];
		}
	}

	/// <summary>
	/// An actor of an event; its objects are the scene's objects of its name.
	/// </summary>
	public class EventActor
	{
		public string name;

		/// <summary>
		/// The actor's portraits, by portrait type.
		/// </summary>
		public Dictionary<int, Texture> portraits = new Dictionary<int, Texture>();
	}

	/// <summary>
	/// A step of an event: shows a dialogue, then the event goes on at next.
	/// </summary>
	public class EventStep
	{
		public DialogueChoice dialogue;

		public int next;
	}

	/// <summary>
	/// The component the engine calls: starts its event and ticks it each frame.
	/// </summary>
	public class EventStarter : MonoBehaviour
	{
		public BaseEvent startEvent = new BaseEvent();

		public void Start()
		{
			this.startEvent.Start();
		}

		public void Update()
		{
			this.startEvent.Tick();
		}
	}
}
