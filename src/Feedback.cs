/*
 * Builds a feedback mail and opens it through a mailto link: the subject names the platform, and
 * the body adds platform, screen size with aspect class and the current language after the user's
 * text.
 */
using System;
using SmartLocalization;
using UnityEngine;

public static class Feedback
{
	public static void OpenMailTemplate(string to, string subject, string body)
	{
		// Subject and body are percent-escaped so spaces and newlines survive the URL.
		Application.OpenURL("mailto:" + to + "?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
	}

	public static string GetFeedbackSubject()
	{
		return "Feedback (" + Application.platform + ")";
	}

	/// <summary>
	/// The extra text, then the device details the support needs.
	/// </summary>
	public static string GetFeedbackBody(string extra)
	{
		return extra + "\n\n----------\n"
			+ "Platform: " + Application.platform + "\n"
			+ "Screen: " + Screen.width + "x" + Screen.height + " (" + DeviceInfo.DeviceAspectRatio + ")\n"
			+ "Language: " + LanguageManager.Instance.CurrentLanguage + "\n";
	}
}
