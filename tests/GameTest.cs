using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test launches the game afresh, as the start command does, with its own PlayerPrefs file.
public abstract class GameTest : IDisposable
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".xml");

	// The game and the plug-ins keep their state in statics, as Unity does between scenes: put them back.
	protected static void ResetStatics()
	{
		foreach (Assembly assembly in new[] { typeof(Constants).Assembly, typeof(EtceteraAndroid).Assembly })
			foreach (Type type in assembly.GetTypes().Where(t => t.Namespace != "UnityEngine" && !t.Name.Contains('<') && !t.IsGenericTypeDefinition))
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.Name.Contains('<')) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (type.TypeInitializer == null) continue;
				// Reflection will not run a static constructor twice: call it from IL.
				DynamicMethod cctor = new DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
				ILGenerator il = cctor.GetILGenerator();
				il.Emit(OpCodes.Call, type.TypeInitializer);
				il.Emit(OpCodes.Ret);
				cctor.Invoke(null, null);
			}
	}

	protected void Launch(int width = 960, int height = 640)
	{
		ResetStatics();
		Game.Launch(width, height, prefsFile);
	}

	// A restart of the app: what was saved stays, everything else starts afresh.
	protected void Restart()
	{
		Host.Quit();
		Launch();
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands) Program.Command(command);
		Assert.Empty(Host.Errors);
	}

	// What the device printed while the action ran (sounds, movies, web pages, alerts, posts).
	protected static string Said(Action action)
	{
		TextWriter was = Console.Out;
		var said = new StringWriter();
		Console.SetOut(said);
		try { action(); }
		finally { Console.SetOut(was); }
		return said.ToString();
	}
	protected static string Said(params string[] commands) { return Said(() => Run(commands)); }

	// From the menu into a running race of the mode, as the README's sample session goes.
	protected static void ToRace(string mode = "beginner")
	{
		Run("wait 3", "tap Btn_play", "tap Btn_" + mode, "wait 3.5", "tap Btn_continue", "tap Btn_startRace", "wait 5");
	}

	// Frames until the level is loaded: its objects are awake, none has started.
	protected static void StepUntilLevel(int level)
	{
		for (int i = 0; i < 100 && Host.LoadedLevel != level; i++) Host.Step();
		Assert.Equal(level, Host.LoadedLevel);
	}

	// From the menu, taps a mode and lets level 1 load.
	protected static void ToLevel1(string button = "Btn_beginner")
	{
		Run("wait 3", "tap Btn_play", "tap " + button);
		StepUntilLevel(1);
	}

	protected static bool Shown(string name) { GameObject g = Live(name); return g != null && g.renderer.enabled; }

	protected static GameObject Live(string name) { return Host.SceneObjects().FirstOrDefault(g => g.name == name && Host.IsLive(g)); }

	protected static string Panel(int index = 0)
	{
		return Host.SceneObjects().Where(Host.IsLive).Select(g => g.GetComponent<UIPanelManager>()).Where(p => p != null).ElementAt(index).CurrentPanel?.name;
	}

	public void Dispose()
	{
		if (File.Exists(prefsFile)) File.Delete(prefsFile);
	}
}
