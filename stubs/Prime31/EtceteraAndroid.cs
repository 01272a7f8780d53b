// Stand-in for the Prime31 Etcetera Android plug-in (EtceteraAndroid, EtceteraAndroidManager), written from the game's calls.
using System;
using UnityEngine;

/// <summary>
/// Native alerts: one alert is open at a time until the player answers it (host hooks
/// PressAlertButton and CancelAlert).
/// </summary>
public static class EtceteraAndroid
{
	private static string[] buttons;

	/// <summary>
	/// What the open alert shows (title, message and buttons); null when no alert is open.
	/// </summary>
	public static string AlertText;

	public static void showAlert(string title, string message, string positiveButton, string negativeButton = null)
	{
		buttons = negativeButton == null ? new[] { positiveButton } : new[] { positiveButton, negativeButton };
		AlertText = title + ": " + message + " [" + string.Join("] [", buttons) + "]";
		Debug.Log("Alert " + AlertText);
	}

	/// <summary>
	/// Host hook: press the button with this label on the open alert. False when no alert is open
	/// or it has no such button.
	/// </summary>
	public static bool PressAlertButton(string label)
	{
		if (AlertText == null || Array.IndexOf(buttons, label) < 0)
			return false;
		AlertText = null;
		EtceteraAndroidManager.alertButtonClicked(label);
		return true;
	}

	/// <summary>
	/// Host hook: dismiss the open alert with the back key. False when no alert is open.
	/// </summary>
	public static bool CancelAlert()
	{
		if (AlertText == null)
			return false;
		AlertText = null;
		EtceteraAndroidManager.alertCancelled();
		return true;
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;
	public static event Action alertCancelledEvent;

	internal static void alertButtonClicked(string positiveButton)
	{
		if (alertButtonClickedEvent != null)
			alertButtonClickedEvent(positiveButton);
	}

	internal static void alertCancelled()
	{
		if (alertCancelledEvent != null)
			alertCancelledEvent();
	}
}
