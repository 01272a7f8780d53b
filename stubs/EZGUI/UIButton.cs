// Stand-in for the EZ GUI plug-in's UIButton and UIProgressBar, written from the game's calls.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A button sprite with a label. A tap calls methodToInvoke on scriptWithMethodToInvoke by name.
/// </summary>
public class UIButton : AutoSpriteBase
{
	public string Text = string.Empty;
	public bool controlIsEnabled = true;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;

	/// <summary>
	/// Host hook: the player taps the button. Only an enabled control on a live object with its
	/// renderer on reacts; the method is found by name, private ones too, as Unity's Invoke does.
	/// Returns whether the method was called.
	/// </summary>
	public bool Tap()
	{
		if (!controlIsEnabled || !renderer.enabled)
			return false;
		for (Transform t = transform; t != null; t = t.parent)
			if (!t.gameObject.active)
				return false;
		if (scriptWithMethodToInvoke == null)
			return false;
		for (Type type = scriptWithMethodToInvoke.GetType(); type != null; type = type.BaseType)
		{
			MethodInfo method = type.GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (method != null)
			{
				try { method.Invoke(scriptWithMethodToInvoke, null); }
				catch (TargetInvocationException e) { Host.ReportError(e.InnerException); }
				return true;
			}
		}
		Debug.Log("Trying to invoke method " + scriptWithMethodToInvoke.GetType().Name + "." + methodToInvoke + " couldn't be called.");
		return false;
	}
}

/// <summary>
/// A bar filled to Value (0 to 1).
/// </summary>
public class UIProgressBar : AutoSpriteBase
{
	private float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}
