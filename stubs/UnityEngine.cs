// Stand-in for the Unity engine's UnityEngine assembly, which cannot be had here.
// It holds only what the framework and the example call: a scene of named objects with
// child transforms and components, audio sources that remember whether they play, and the
// frame time and pressed keys, which the program playing the engine sets each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public static readonly Vector2 zero = new Vector2(0, 0);

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public class Object
	{
		public string name = string.Empty;
	}

	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class GameObject : Object
	{
		private static List<GameObject> scene = new List<GameObject>();

		private List<Component> components = new List<Component>();

		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			scene.Add(this);
		}

		/// <summary>
		/// The first object made with this name, or null.
		/// </summary>
		public static GameObject Find(string name)
		{
			return scene.Find(gameObject => gameObject.name == name);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)this.components.Find(component => component is T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			this.components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class Transform : Component
	{
		public Transform parent;
		private List<Transform> children = new List<Transform>();

		public void SetParent(Transform parent)
		{
			this.parent = parent;
			parent.children.Add(this);
		}

		/// <summary>
		/// The child at a path of names (e.g. "Path/to/Child"), or null when a part is missing.
		/// </summary>
		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/'))
			{
				found = found.children.Find(child => child.gameObject.name == part);
				if (found == null)
				{
					return null;
				}
			}
			return found;
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			this.isPlaying = true;
		}

		public void Stop()
		{
			this.isPlaying = false;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Seconds since the last frame, set by the engine each frame.
		/// </summary>
		public static float deltaTime;
	}

	public enum KeyCode
	{
		Return, Escape, UpArrow, DownArrow
	}

	public static class Input
	{
		/// <summary>
		/// The keys pressed in this frame, set by the engine each frame.
		/// </summary>
		public static KeyCode[] keysDown = new KeyCode[0];

		public static bool GetKeyDown(KeyCode key)
		{
			return Array.IndexOf(keysDown, key) >= 0;
		}
	}
}
