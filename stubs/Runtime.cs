/*
 * Stand-in for the Unity engine's Time, Input, Application, Debug and Screen. What reaches the
 * host goes through Host.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Space, Escape, D, F, G, H, J, M, N }

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		// Fire1 is the space bar.
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && down.Contains(KeyCode.Space); }
		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && up.Contains(KeyCode.Space); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void Quit() { Host.Report("quit"); Host.quit = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Report("log " + message); }
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}
}
