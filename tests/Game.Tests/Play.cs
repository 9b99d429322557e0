using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the host example's scenes from the main menu, by its commands.</summary>
public abstract class Play
{
	protected readonly Host host = new Host();

	protected string Do(params string[] lines) => string.Join("\n", lines.Select(host.Run).Where(o => o != ""));
	protected static GameObject Find(string name) => Engine.Objects.First(g => g.name == name);
	protected static T Get<T>(string name) => Find(name).GetComponent<T>();
	protected static string Text(string name) => Get<Text>(name).text;
	protected static string Sprite(string name) => Get<Image>(name).sprite.name;
	protected static bool Shown(string name) => Find(name).activeInHierarchy;
	protected static int Pref(string key) => PlayerPrefs.GetInt(key);
	protected static GameObject Car => GameObject.FindGameObjectWithTag("Player");
	protected static PlayerHandler Player => Car.GetComponent<PlayerHandler>();

	/// <summary>Chooses the level in the level list and starts it, as its buttons do.</summary>
	protected void Start(int level)
	{
		if (level > 1) PlayerPrefs.SetInt("unlockedLevelCount", level - 1);
		Do("wait 0.1", "click MainMenu EnableMenu FreeRideStages", $"click {level} OnClick", $"click {level} MenuSetStarsData", "click MainMenu StartScene", "wait 1.1");
		Assert.Equal(Scenes.Levels[level - 1], Application.loadedLevelName);
	}

	/// <summary>Drives into the object from eight metres and waits.</summary>
	protected void DriveInto(string name, float seconds = 1f) => Do("goto " + name, "drive 1", "wait " + seconds, "drive 0");

	/// <summary>The seconds of play until the condition holds (at most a minute).</summary>
	protected static float Seconds(Func<bool> condition)
	{
		float start = Time.time;
		for (int frame = 0; frame < 3000 && !condition(); frame++) Engine.Step(Host.Frame);
		return Time.time - start;
	}

	/// <summary>What the scripts log while the action runs.</summary>
	protected static string Log(Action action)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}
}
