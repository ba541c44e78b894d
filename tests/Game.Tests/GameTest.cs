using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and empty settings, and fails on any exception a script
/// throws inside a frame (the engine logs those, as Unity does).
/// </summary>
public abstract class GameTest : System.IDisposable
{
	protected readonly List<string> Log = new List<string>();
	readonly List<string> errors = new List<string>();

	protected GameTest()
	{
		Engine.Unload();
		PlayerPrefs.DeleteAll();
		Application.logMessageReceived += OnLog;
	}

	void OnLog(string message, string stack, LogType type)
	{
		Log.Add(message);
		if (type == LogType.Exception) errors.Add(message);
	}

	public void Dispose()
	{
		Application.logMessageReceived -= OnLog;
		Assert.Empty(errors);
	}

	/// <summary>Runs frames of 0.02 s for the given time.</summary>
	protected static void Run(float seconds)
	{
		for (int i = 0; i < System.Math.Round(seconds / 0.02f); i++) Engine.Step(0.02f);
	}

	protected bool Logged(string text) => Log.Any(m => m.Contains(text));

	/// <summary>Stands an enemy still at a place, turned by yaw degrees from +z.</summary>
	protected static GameObject Place(GameObject enemy, float x, float z, float yaw = 0)
	{
		enemy.GetComponent<PathFollow>().enabled = false;
		enemy.transform.position = new Vector3(x, 0.5f, z);
		enemy.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return enemy;
	}

	/// <summary>Gives an object's legacy Animation clips 2 s long, so what plays can be read.</summary>
	protected static Animation Clips(GameObject g, params string[] names)
	{
		Animation animation = g.GetComponentInChildren<Animation>();
		foreach (string name in names) animation.AddClip(new AnimationClip { length = 2 }, name);
		return animation;
	}
}
