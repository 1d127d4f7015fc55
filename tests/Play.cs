using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine's world and the game's statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's levels as a new run of the game would, and finds their objects.
static class Play
{
	public static List<string> lines;

	public static void Fresh(string level, int seed = 1)
	{
		Reset();
		Game.Start(level, seed);
	}

	// Game.Run with these arguments, from a fresh start; returns what it printed.
	public static List<string> Run(params string[] args)
	{
		Reset();
		Game.Run(args);
		return lines;
	}

	// The game's statics as they stand before any of it runs, to set back before each test as in a
	// new process.
	static readonly List<(FieldInfo field, object value)> first = typeof(HurtleLander).Assembly.GetTypes()
		.SelectMany(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();

	static void Reset()
	{
		foreach (var (field, value) in first)
			field.SetValue(null, value);
		lines = new List<string>();
		Game.print = lines.Add;
	}

	public static IEnumerable<T> All<T>() where T : Component
	{
		return Host.objects.Select(g => g.GetComponent<T>()).Where(c => c != null).ToList();
	}

	public static T Find<T>() where T : Component { return All<T>().First(); }

	public static GameObject Named(string name) { return Host.objects.First(g => g.name == name); }
}
