using SmartLocalization;
using UnityEngine;

/// <summary>
/// Switches the game to the language code set in the inspector (e.g. "en", "ru").
/// </summary>
public class LanguageButton : AbstractButton
{
	[SerializeField]
	private string _languageCode;

	protected override void ButtonAction()
	{
		LanguageManager.Instance.ChangeLanguage(_languageCode);
	}
}
