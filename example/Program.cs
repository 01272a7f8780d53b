/*
 * Runs the example from the command line. Main reads optional "--screen WxH" and "--prefs path"
 * pairs, launches the game, and passes each non-empty input line to Command until input ends or a
 * line reads "quit". It then calls Host.Quit. Command turns a word and its argument into a host
 * input or a search of the live scene, and then advances the game by one Host.Step. Tap, swipe and
 * Screen look only at objects that Host.IsLive accepts.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The example host: starts the game as a phone would, then reads the player's actions from standard input.
public static class Program
{
	public static void Main(string[] args)
	{
		int width = 960, height = 640;
		string prefs = null;
		// Stopping one before the end means every flag has a value, so a trailing flag is ignored.
		// For example, "--screen 1024x768" gives a width of 1024 and a height of 768.
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--screen") { string[] wh = args[i + 1].Split('x'); width = int.Parse(wh[0]); height = int.Parse(wh[1]); }
			if (args[i] == "--prefs") prefs = args[i + 1];
		}
		Game.Launch(width, height, prefs);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			Command(line.Trim());
		}
		Host.Quit();
	}

	public static void Command(string line)
	{
		// The line splits at the first space only, so "alert Not now" gives the word "alert" and
		// the argument "Not now".
		string[] words = line.Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0])
		{
			// Wait returns before Host.Step, so the game advances only through Host.Wait. The
			// number is parsed with the invariant culture, so "0.5" works in any locale.
			case "wait": Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); return;
			case "tap": Tap(arg); break;
			// Any argument other than "down" releases the touch.
			case "touch": Host.SetTouch(arg == "down"); break;
			case "tilt": Host.SetAcceleration(new Vector3(0f, float.Parse(arg, CultureInfo.InvariantCulture), 0f)); break;
			// The argument must be a DeviceOrientation member name, and Enum.Parse matches it
			// case-sensitively.
			case "turn": Host.SetDeviceOrientation((DeviceOrientation)Enum.Parse(typeof(DeviceOrientation), arg)); break;
			case "swipe":
				UIScrollList list = Host.SceneObjects().Where(Host.IsLive).Select(g => g.GetComponent<UIScrollList>()).FirstOrDefault(l => l != null);
				if (list == null || !list.Swipe(int.Parse(arg))) Console.WriteLine("nothing to swipe");
				break;
			case "alert":
				// "back" cancels the alert, and any other argument is taken as a button label.
				bool answered = arg == "back" ? EtceteraAndroid.CancelAlert() : EtceteraAndroid.PressAlertButton(arg);
				if (!answered) Console.WriteLine("no such alert button: " + arg);
				break;
			case "net": Host.SetInternet(arg == "on"); break;
			case "screen": Screen(); break;
			// Unknown commands return before Host.Step, so the game does not advance.
			default: Console.WriteLine("unknown command: " + line); return;
		}
		Host.Step();
	}

	static void Tap(string name)
	{
		// Names such as Btn_back repeat across panels, so the first live object with that name and
		// a UIButton is the one tapped.
		UIButton button = Host.SceneObjects().Where(g => g.name == name && Host.IsLive(g)).Select(g => g.GetComponent<UIButton>()).FirstOrDefault(b => b != null);
		if (button == null) Console.WriteLine("no button " + name + " on the screen");
		else if (!button.Tap()) Console.WriteLine(name + " is disabled or hidden");
	}

	static System.Collections.Generic.IEnumerable<Transform> Descendants(Transform parent)
	{
		foreach (Transform child in parent)
		{
			yield return child;
			// Depth-first walk: each child comes before its own subtree.
			foreach (Transform t in Descendants(child)) yield return t;
		}
	}

	// What the screen shows: the panel in view, the visible texts, the fuel, the boost bar, the damage, the car's place,
	// the textures drawn and the particles emitted.
	static void Screen()
	{
		var live = Host.SceneObjects().Where(Host.IsLive).ToList();
		foreach (UIPanelManager panels in live.Select(g => g.GetComponent<UIPanelManager>()).Where(p => p != null))
			Console.WriteLine("panel: " + (panels.CurrentPanel != null ? panels.CurrentPanel.name : "none"));
		foreach (GameObject g in live)
		{
			// Objects without an enabled renderer are skipped. Buttons print in brackets, with
			// "(disabled)" added when controlIsEnabled is false.
			if (g.renderer == null || !g.renderer.enabled) continue;
			SpriteText text = g.GetComponent<SpriteText>();
			UIButton button = g.GetComponent<UIButton>();
			string shown = text != null ? text.Text : button != null ? button.Text : null;
			if (button != null) Console.WriteLine("  [" + g.name + "]" + (string.IsNullOrEmpty(shown) ? "" : " " + shown) + (button.controlIsEnabled ? "" : " (disabled)"));
			else if (!string.IsNullOrEmpty(shown)) Console.WriteLine("  " + g.name + ": " + shown);
		}
		DotControl dots = live.Select(g => g.GetComponent<DotControl>()).FirstOrDefault(d => d != null);
		// The dots are listed left to right by world x, as "o" for a Dot and "*" for anything
		// else.
		if (dots != null) Console.WriteLine("dots: " + string.Concat(Descendants(dots.transform).OrderBy(t => t.position.x).Select(t => t.GetComponent<Dot>() != null ? "o" : "*")));
		UIFruitBar fuel = live.Select(g => g.GetComponent<UIFruitBar>()).FirstOrDefault(f => f != null);
		if (fuel != null)
		{
			var slices = Descendants(fuel.transform).Select(t => t.GetComponent<MeshRenderer>()).Where(r => r != null).ToList();
			// Only enabled renderers on live objects count toward the first number. For example,
			// "7 of 10 slices".
			Console.WriteLine("fuel: " + slices.Count(r => r.enabled && Host.IsLive(r.gameObject)) + " of " + slices.Count + " slices");
		}
		UIProgressBar boost = live.Select(g => g.GetComponent<UIProgressBar>()).FirstOrDefault(b => b != null && b.renderer.enabled);
		// For example, a Value of 0.45 prints as 45%.
		if (boost != null) Console.WriteLine("boost bar: " + Mathf.RoundToInt(boost.Value * 100f) + "%");
		UIDamage damage = live.Select(g => g.GetComponent<UIDamage>()).FirstOrDefault(d => d != null);
		GameObject ticker = GameObject.Find("Damage/Bar Ticker");
		if (damage != null && ticker != null)
			Console.WriteLine("damage: " + Mathf.RoundToInt((ticker.transform.localPosition.x - damage.startPos) / (damage.endPos - damage.startPos) * 100f) + "%");
		GameObject car = GameObject.Find("Car/CarContainer");
		if (car != null) Console.WriteLine("car across the road: " + car.transform.localPosition.x.ToString("0.0", CultureInfo.InvariantCulture));
		Console.WriteLine("textures: " + string.Join(", ", live.Where(g => g.renderer != null && g.renderer.enabled && g.renderer.sharedMaterial?.mainTexture != null).Select(g => g.renderer.sharedMaterial.mainTexture).Select(t => t.name + " " + t.width + "x" + t.height).Distinct()));
		var emitting = live.Select(g => g.GetComponent<ParticleEmitter>()).Where(e => e != null && e.emit).Select(e => e.name).ToList();
		if (emitting.Count > 0) Console.WriteLine("emitting: " + string.Join(", ", emitting));
		if (EtceteraAndroid.AlertText != null) Console.WriteLine("alert: " + EtceteraAndroid.AlertText);
	}
}
