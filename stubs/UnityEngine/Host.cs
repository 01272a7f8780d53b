// Host controls (not Unity API): what the phone and the player give the engine stand-in.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<Exception> Errors = new List<Exception>();
		// The project's layer table (index = layer), as Unity's project settings hold it.
		public static string[] Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water" };
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static void RegisterLevel(int level, Action builder) { Engine.levels[level] = builder; }

		// Loads the level at once, as the app's launch does.
		public static void LoadFirstLevel(int level)
		{
			Engine.pendingLevel = level;
			Engine.EndOfFrame();
		}

		public static void Step() { Engine.Step(); }
		public static void Wait(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds / Time.fixedDeltaTime); i > 0; i--) Engine.Step();
		}

		// A finger down gives Began on its first frame, then Stationary; up gives Ended for one frame.
		public static void SetTouch(bool down) { Input.fingerDown = down; }
		public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }
		public static void SetDeviceOrientation(DeviceOrientation orientation) { Input.deviceOrientation = orientation; }
		public static void SetInternet(bool online)
		{
			Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		}
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetPrefsFile(string path) { PlayerPrefs.Open(path); }

		// A template outside the scene: no messages, and Find does not see it.
		public static GameObject MakePrefab(GameObject template)
		{
			foreach (Transform t in template.transform.SelfAndDescendants()) t.gameObject.isPrefab = true;
			return template;
		}

		public static int LoadedLevel { get { return Engine.loadedLevel; } }
		public static IEnumerable<GameObject> SceneObjects() { return Engine.SceneObjects(); }
		public static bool IsLive(GameObject go) { return go != null && go.IsLive; }

		public static void Quit() { PlayerPrefs.Save(); }

		// Clears the scenes, the clock and the device state (tests start each game afresh).
		public static void Reset()
		{
			Engine.Reset();
			Errors.Clear();
			Input.Reset();
			Screen.Reset();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		public static void ReportError(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine(e);
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}
}
