using System.Text.RegularExpressions;
using UnityEngine;

namespace ORKFramework.Utility
{
	using ORKFramework.Events;

	public static class ArrayHelper
	{
		/// <summary>
		/// Creates an array of count elements, each set to value.
		/// </summary>
		public static T[] CreateArray<T>(int count, T value)
		{
			T[] array = new T[count];
			for (int i = 0; i < count; i++)
			{
				array[i] = value;
			}
			return array;
		}
	}

	public static class TextHelper
	{
		/// <summary>
		/// Replaces each text code <c>&lt;actor=N&gt;</c> with the name of the event's actor N.
		/// </summary>
		public static string ReplaceActorSpecials(string text, BaseEvent baseEvent)
		{
			return Regex.Replace(text, "<actor=([0-9]+)>",
				match => baseEvent.GetActorName(int.Parse(match.Groups[1].Value)));
		}
	}

	public static class TransformHelper
	{
		/// <summary>
		/// Gets the child at a path (e.g. "Path/to/Child") of a game object.
		/// </summary>
		/// <returns>The child, the game object itself for an empty path, or null when missing.</returns>
		public static GameObject GetChildObject(string path, GameObject gameObject)
		{
			if (string.IsNullOrEmpty(path))
			{
				return gameObject;
			}
			Transform child = gameObject.transform.Find(path);
			return child != null ? child.gameObject : null;
		}
	}
}
