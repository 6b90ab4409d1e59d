/*
 * The base of every test: the stand-in engine emptied, every static field of the game's classes
 * back to the value it started with, a fresh save folder, the example's scenes registered.
 * The game keeps its state in statics, so tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	static Dictionary<FieldInfo, object> firstValues;
	protected readonly string dataPath;
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Host.Reset();
		Host.ClearScenes();
		Scenes.RegisterAll();
		var fields = typeof(State).Assembly.GetTypes()
			.Where(t => !t.IsGenericTypeDefinition)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		if (firstValues == null)
			firstValues = fields.ToDictionary(f => f, f => Copy(f.GetValue(null)));
		else
			foreach (var pair in firstValues)
				pair.Key.SetValue(null, Copy(pair.Value));
		dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = dataPath;
		Host.Log = line => output.WriteLine(line);
	}

	static object Copy(object value) => value is Array array ? array.Clone() : value;

	public void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(dataPath))
			Directory.Delete(dataPath, true);
	}

	/// <summary>Runs the example's commands, one a line, and returns what they printed.</summary>
	protected string Run(params string[] lines)
	{
		var start = output.GetStringBuilder().Length;
		foreach (var line in lines)
			Program.Run(line, output);
		return output.ToString().Substring(start);
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Host.LoadPendingLevel();
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Frame();
	}

	protected static GameObject Find(string name, int k = 1) => Host.FindAll(name)[k - 1];

	protected static T Find<T>(string name, int k = 1) where T : Component => Find(name, k).GetComponent<T>();
}
