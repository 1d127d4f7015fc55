/*
 * Host side of the Unity engine stand-in: what the program that plays the levels calls, in place of
 * Unity's player. It lays out a level through layout, presses and releases keys, steps frames, and
 * hears LoadLevel, Quit and Debug.Log through report.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		// Lays out the named level as its scene holds it; false when it can't.
		public static Func<string, bool> layout;
		// Hears "load LEVEL", "quit" and "log MESSAGE".
		public static Action<string> report;
		public static bool quit;
		// The level being played; null once one could not be laid out.
		public static string level;
		internal static string pendingLevel;
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();

		public static IEnumerable<GameObject> objects
		{
			get { return World.objects.FindAll(g => !g.prefab); }
		}

		public static void Reset()
		{
			Clear();
			quit = false;
			pendingLevel = null;
			pressed.Clear();
			released.Clear();
			Time.timeScale = 1;
		}

		static void Clear()
		{
			foreach (GameObject g in World.objects.ToArray())
				World.Remove(g);
			World.doomed.Clear();
		}

		// Destroys the level's objects, lays out the named one, then wakes it as a loaded scene wakes.
		public static void Load(string name)
		{
			Clear();
			World.playing = false;
			level = layout(name) ? name : null;
			World.playing = true;
			foreach (GameObject g in World.objects.ToArray())
				World.Wake(g);
		}

		// Marks an object and its children as an asset to instantiate: it never runs itself.
		public static GameObject Prefab(GameObject g)
		{
			g.prefab = true;
			foreach (Transform child in g.transform.children)
				Prefab(child.gameObject);
			return g;
		}

		public static void Press(KeyCode key) { pressed.Add(key); }
		public static void Release(KeyCode key) { released.Add(key); }

		public static void Step(float seconds)
		{
			Input.down = pressed;
			Input.up = released;
			pressed = new HashSet<KeyCode>();
			released = new HashSet<KeyCode>();
			Time.deltaTime = seconds * Time.timeScale;
			World.Frame();
			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				Report("load " + name);
				Load(name);
			}
		}

		internal static void Report(string message)
		{
			if (report != null)
				report(message);
		}
	}
}
