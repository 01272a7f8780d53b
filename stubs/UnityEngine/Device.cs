// Stand-in for Unity's Input, Screen, Application, Handheld and Debug: they read what the host set and print what the device would show.
using System;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	/// <summary>
	/// Only the phase is kept; Unity's Touch also holds the position, delta and finger id.
	/// </summary>
	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static bool fingerDown;
		static bool touching;
		static TouchPhase phase;
		public static Vector3 acceleration;
		public static DeviceOrientation deviceOrientation;

		internal static void Reset() { fingerDown = touching = false; acceleration = Vector3.zero; deviceOrientation = DeviceOrientation.LandscapeLeft; }

		internal static void NextFrame()
		{
			// A held finger reports Began, then Stationary on each later frame, and Ended one
			// frame after release; unlike Unity, Moved never occurs.
			if (fingerDown) { phase = touching && phase != TouchPhase.Ended ? TouchPhase.Stationary : TouchPhase.Began; touching = true; }
			else if (touching && phase != TouchPhase.Ended) phase = TouchPhase.Ended;
			else touching = false;
		}

		/// <summary>
		/// At most one finger is tracked, so the count is 0 or 1; Unity counts every finger on the
		/// screen.
		/// </summary>
		public static int touchCount { get { return touching ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new ArgumentOutOfRangeException(nameof(index));
			return new Touch { phase = phase };
		}
		// A phone has no keyboard axes.
		public static float GetAxis(string axisName) { return 0f; }
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
		static int sleep = SleepTimeout.SystemSetting;
		static ScreenOrientation turned = ScreenOrientation.LandscapeLeft;
		// The device shows the screen turning and its sleep setting changing.
		public static ScreenOrientation orientation { get { return turned; } set { if (value != turned) Debug.Log("[screen] " + value); turned = value; } }
		public static int sleepTimeout { get { return sleep; } set { if (value != sleep) Debug.Log("[screen] sleep: " + (value == SleepTimeout.NeverSleep ? "never" : value == SleepTimeout.SystemSetting ? "system setting" : value + " s")); sleep = value; } }
		internal static void Reset() { width = 960; height = 640; sleep = SleepTimeout.SystemSetting; turned = ScreenOrientation.LandscapeLeft; }
	}

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Takes effect at the end of the frame.
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static bool CanStreamedLevelBeLoaded(int levelIndex) { return Engine.levels.ContainsKey(levelIndex); }
		public static void OpenURL(string url) { Debug.Log("[web] " + url); }
	}

	public static class Handheld
	{
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { Debug.Log("[movie] " + path); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
