/*
 * Shows EtceteraAndroid alert dialogs for a lost internet connection, a Twitter post or a Facebook
 * login, and records in shared static fields which alert was requested last.
 */
using UnityEngine;

public static class Alert {
	
	public enum CALL_TYPE {
		NO_INTERNET = 0,
		FACEBOOK,
		TWITTER
	}
	
	public const string CONTINUE = "Continue";
	public const string SEND = "Send";
	public const string LOG_IN = "Log In";
	public const string CANCEL = "Cancel";
	
	/// <summary>
	/// Every method overwrites this before showing its dialog, so it names the most recent alert.
	/// </summary>
	public static CALL_TYPE type = CALL_TYPE.NO_INTERNET;
	public static bool b_isFacebook;
	
	public static void Twitter(string discription) {
		type = CALL_TYPE.TWITTER;
		EtceteraAndroid.showAlert("Post to Twitter", discription, SEND, CANCEL);
	}
	
	public static void Facebook() {
		type = CALL_TYPE.FACEBOOK;
		EtceteraAndroid.showAlert("Login to Facebook", "Opens the Facebook single sign on login in Safari or the official Facebook app.", LOG_IN, CANCEL);
	}
						
	public static void NoInternet() {		
		type = CALL_TYPE.NO_INTERNET;
		EtceteraAndroid.showAlert("Unable to connect to the internet!", "Please connect to the internet and try again later.", CONTINUE);
	}
	
	/// <summary>
	/// Only this overload writes b_isFacebook; the parameterless one keeps its old value.
	/// </summary>
	public static void NoInternet(bool isFacebook) {
		type = CALL_TYPE.NO_INTERNET;
		b_isFacebook = isFacebook;
		EtceteraAndroid.showAlert("Unable to connect to the internet!", "Please connect to the internet and try again later.", CONTINUE);		
	}
}
