using System.Collections.Generic;
using UnityEngine;

namespace ORKFramework
{
	/// <summary>
	/// The project's settings and the running game.
	/// </summary>
	public static class ORK
	{
		/// <summary>
		/// The names of the languages; texts are kept one per language.
		/// </summary>
		public static List<string> Languages = new List<string> { "English" };

		/// <summary>
		/// The names of the status values, by status ID.
		/// </summary>
		public static List<string> StatusValues = new List<string>();

		public static GUIBoxSettings GUIBoxes = new GUIBoxSettings();

		public static GameHandler Game = new GameHandler();
	}

	/// <summary>
	/// Holds the core's object in the scene.
	/// </summary>
	public class ORKCore
	{
		public static readonly ORKCore Instance = new ORKCore();

		private GameObject gameObject;

		/// <summary>
		/// The core's scene object, made on first use.
		/// </summary>
		public GameObject GameObject
		{
			get
			{
				if (this.gameObject == null)
				{
					this.gameObject = new GameObject("ORK");
				}
				return this.gameObject;
			}
		}
	}

	/// <summary>
	/// The state of the running game.
	/// </summary>
	public class GameHandler
	{
		/// <summary>
		/// The index of the current language in <see cref="ORK.Languages"/>.
		/// </summary>
		public int Language;

		public GameConsole Console = new GameConsole();

		public Group ActiveGroup = new Group();

		/// <summary>
		/// The game's bool variables, by key.
		/// </summary>
		public Dictionary<string, bool> Variables = new Dictionary<string, bool>();
	}

	/// <summary>
	/// The game console: keeps the lines added to it with their console type IDs.
	/// </summary>
	public class GameConsole
	{
		public List<KeyValuePair<int, string>> lines = new List<KeyValuePair<int, string>>();

		public void AddLine(string text, int typeID)
		{
			this.lines.Add(new KeyValuePair<int, string>(typeID, text));
		}
	}

	/// <summary>
	/// A group of combatants, the player's when active.
	/// </summary>
	public class Group
	{
		public Inventory Inventory = new Inventory();
	}

	/// <summary>
	/// The items of a group: quantity by item ID.
	/// </summary>
	public class Inventory
	{
		public Dictionary<int, int> items = new Dictionary<int, int>();
	}
}
