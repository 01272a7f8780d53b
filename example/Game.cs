using UnityEngine;

// The phone's part: launches the game with its two scenes, as a device would.
public static class Game
{
	public static void Launch(int width, int height, string prefsFile)
	{
		Host.Reset();
		Host.SetScreen(width, height);
		if (prefsFile != null) Host.SetPrefsFile(prefsFile);
		Host.Layers = new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "Player", "Track", "Wall" };
		Google.analytics = new GoogleAnalytics(new GAEmptyLogger());
		Host.RegisterLevel(0, Level0.Build);
		Host.RegisterLevel(1, Level1.Build);
		Host.LoadFirstLevel(0);
		Host.Step();
	}
}
