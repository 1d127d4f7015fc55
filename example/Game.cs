/*
 * Plays the game on the Unity engine stand-in, doing the host's part: it lays out a level, feeds
 * keys, steps frames at 30 a second, lays out each level that gets loaded, and prints what happens.
 *   dotnet run --project example -- LEVEL [SECONDS] [KEY@T | KEY@T1-T2 ...] [seed=N]
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Game
{
	public const float FrameTime = 1f / 30;
	public static Action<string> print = Console.WriteLine;
	public static int frame;
	static List<(KeyCode key, float down, float up)> keys = new List<(KeyCode, float, float)>();
	static Dictionary<TextMesh, (string text, int frame)> shown;

	public static float time { get { return frame * FrameTime; } }

	public static void Main(string[] args)
	{
		if (args.Length == 0)
			Console.WriteLine("usage: LEVEL [SECONDS] [KEY@T | KEY@T1-T2 ...] [seed=N]");
		else
			Run(args);
	}

	public static void Run(params string[] args)
	{
		float seconds = 20;
		int seed = Environment.TickCount;
		var held = new List<(KeyCode, float, float)>();
		foreach (string arg in args[1..])
		{
			string[] parts = arg.Split('=', '@', '-');
			if (parts[0] == "seed")
				seed = int.Parse(parts[1]);
			else if (parts.Length == 1)
				seconds = Number(arg);
			else
				held.Add((Enum.Parse<KeyCode>(parts[0], true), Number(parts[1]), parts.Length > 2 ? Number(parts[2]) : Number(parts[1]) + FrameTime));
		}
		Start(args[0], seed);
		keys.AddRange(held);
		Play(seconds);
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// Presses key at down seconds and releases it at up.
	public static void Hold(KeyCode key, float down, float up)
	{
		keys.Add((key, down, up));
	}

	public static void Start(string level, int seed)
	{
		Host.Reset();
		Host.layout = Levels.Layout;
		Host.report = Print;
		UnityEngine.Random.seed = seed;
		frame = 0;
		keys.Clear();
		shown = new Dictionary<TextMesh, (string, int)>();
		Host.Load(level);
	}

	// Plays on until seconds from the start, a quit, or a level that can't be laid out.
	public static void Play(float seconds)
	{
		while (frame < Math.Round(seconds / FrameTime) && !Host.quit && Host.level != null)
		{
			foreach (var k in keys)
			{
				if (frame == Math.Round(k.down / FrameTime))
					Host.Press(k.key);
				if (frame == Math.Round(k.up / FrameTime))
					Host.Release(k.key);
			}
			Host.Step(FrameTime);
			ShowTexts();
			string state = frame % 30 == 0 && Levels.status != null ? Levels.status() : null;
			if (state != null)
				Print("status " + state);
			frame++;
		}
		if (Host.level == null)
			Print("no layout for this level");
	}

	// A new text of an active TextMesh, at most once a second for each.
	static void ShowTexts()
	{
		foreach (GameObject g in Host.objects)
		{
			TextMesh mesh = g.GetComponent<TextMesh>();
			if (mesh == null || !g.active)
				continue;
			(string text, int frame) last;
			shown.TryGetValue(mesh, out last);
			if (mesh.text != (last.text ?? "") && (last.text == null || frame - last.frame >= 30))
			{
				Print("text " + g.name + ": " + mesh.text.Replace("\n", "\\n"));
				shown[mesh] = (mesh.text, frame);
			}
		}
	}

	static void Print(string message)
	{
		print(time.ToString("F2", CultureInfo.InvariantCulture) + " " + message);
	}
}
