using UnityEngine;

namespace ORKFramework
{
	using ORKFramework.Utility;
	using ORKFramework.Events;

	/// <summary>
	/// An int value an event reads.
	/// </summary>
	public class EventInteger
	{
		public int value;

		public int GetValue(BaseEvent baseEvent)
		{
			return this.value;
		}
	}

	/// <summary>
	/// One option of a choice dialogue.
	/// </summary>
	public class ChoiceOption : BaseData
	{
		/// <summary>
		/// The option's text, by language.
		/// </summary>
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, string.Empty);

		/// <summary>
		/// The game variable that must be true for the option to be shown; empty shows it always.
		/// </summary>
		public string variableKey = string.Empty;

		public bool addItem;

		[ORKEditorLayout(autoInit = true)]
		public ItemGain item;

		/// <summary>
		/// The event step that follows when this option is chosen.
		/// </summary>
		public int next;

		public bool Available(BaseEvent baseEvent)
		{
			bool value;
			return this.variableKey.Length == 0 ||
				(ORK.Game.Variables.TryGetValue(this.variableKey, out value) && value);
		}

		public ChoiceContent GetContent(BaseEvent baseEvent)
		{
			return new ChoiceContent(TextHelper.ReplaceActorSpecials(this.text[ORK.Game.Language], baseEvent));
		}
	}

	/// <summary>
	/// A quantity of an item given to an inventory.
	/// </summary>
	public class ItemGain
	{
		public int itemID;

		public int quantity = 1;

		/// <summary>
		/// Adds the items to the inventory. The three flags choose the notification, console
		/// and flash the renderer shows; they don't change what is added.
		/// </summary>
		public void Add(Inventory inventory, bool showNotification, bool showConsole, bool flash)
		{
			int count;
			inventory.items.TryGetValue(this.itemID, out count);
			inventory.items[this.itemID] = count + this.quantity;
		}
	}

	/// <summary>
	/// How an audio clip is played.
	/// </summary>
	public class PlayAudioSettings
	{
		/// <summary>
		/// Plays the clip on the object's audio source, added if missing.
		/// </summary>
		/// <returns>The clip's length in seconds.</returns>
		public float PlayAudio(GameObject gameObject, AudioClip clip)
		{
			AudioSource source = gameObject.GetComponent<AudioSource>();
			if (source == null)
			{
				source = gameObject.AddComponent<AudioSource>();
			}
			source.clip = clip;
			source.Play();
			return clip.length;
		}
	}
}
