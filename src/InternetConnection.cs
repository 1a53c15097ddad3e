/*
 * Runs one of two callbacks by whether the device reports any network reachability. Without it, a
 * system dialog shows a localized title and a message keyed by the LostInternetMessage value's
 * name, and fail runs at once without waiting for the OK button.
 */
using System;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;

public static class InternetConnection
{
	public enum LostInternetMessage
	{
		transition
	}

	/// <summary>
	/// With a connection runs success; without one shows the lost-connection message, then runs fail.
	/// </summary>
	public static void CheckConnection(Action success, Action fail, LostInternetMessage message)
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (success != null)
				success();
			return;
		}
		var language = LanguageManager.Instance;
		new MobileSystemDialog(
			language.GetTextValue("Common.Allert.Attention"),
			language.GetTextValue("Common.Allert.LostInternet." + message),
			new List<MobileSystemDialogButton> {
				new MobileSystemDialogButton(language.GetTextValue("Common.Allert.Ok"), null)
			},
			null
		).Show();
		if (fail != null)
			fail();
	}
}
