/*
 * Shows a localized quit confirmation, one at a time. Yes quits the application, and No clears the
 * guard so the dialog can be shown again.
 */
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;

public class CloseAppButton : AbstractButton
{
	private bool _isShowed;

	/// <summary>
	/// Builds a new dialog on every access, reading localized strings at that moment. CloseApp is
	/// also passed as the final dialog argument.
	/// </summary>
	private MobileSystemDialog CloseAppDialog
	{
		get {
			return new MobileSystemDialog(
				SmartLocalization.LanguageManager.Instance.GetTextValue("Common.Allert.Attention"),
				SmartLocalization.LanguageManager.Instance.GetTextValue("Common.Allert.CloseApp.Body"),
				new List<MobileSystemDialogButton>
				{
					new MobileSystemDialogButton(
						SmartLocalization.LanguageManager.Instance.GetTextValue("Common.Allert.CloseApp.Yes"),
						CloseApp
					),
					new MobileSystemDialogButton(
						SmartLocalization.LanguageManager.Instance.GetTextValue("Common.Allert.CloseApp.No"),
						ClosePopup
					)
				},
				CloseApp
			);
		}
	}

	public void RequestCloseApp()
	{
		ButtonAction();
	}

	protected override void ButtonAction()
	{
		if (!_isShowed) {
			_isShowed = true;
			CloseAppDialog.Show();
		}
	}

	private void CloseApp()
	{
		Application.Quit();
	}

	private void ClosePopup()
	{
		_isShowed = false;
	}
}
