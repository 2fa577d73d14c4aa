using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes as the host does, from a fresh launch.</summary>
static class Play
{
	/// <summary>A first launch: no stored prefs, the game's statics at their start values.</summary>
	public static void Launch(bool adsReady = false)
	{
		PlayerPrefs.DeleteAll();
		PluginsInitialization.isPluginInitialized = adsReady;
		PluginsInitialization.isRewarded = false;
		ModeSelection.isFreeMode = false;
		TruckSelection.selected_truck = 0;
		LevelSelectionSceneScriptLatest.levelselected = 1;
		GameController.isRestartButton = false;
		Run();
	}

	/// <summary>Starts the host and runs the commands; returns what they printed.</summary>
	public static string Run(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			if (commands.Length == 0) Host.Start();
			foreach (string command in commands) Host.Execute(command);
		}
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static GameObject Find(string name)
	{
		foreach (GameObject o in Engine.Objects) if (o.name == name && o.activeInHierarchy) return o;
		foreach (GameObject o in Engine.Objects) if (o.name == name) return o;
		return null;
	}

	public static bool Active(string name) { return Find(name).activeInHierarchy; }
	public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
}
