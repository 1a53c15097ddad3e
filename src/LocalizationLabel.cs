using SmartLocalization;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows the localized text of _key on the TextMeshPro of its object, again on every language change.
/// </summary>
public class LocalizationLabel : MonoBehaviour
{
	[SerializeField]
	protected string _key;

	private void OnEnable()
	{
		LanguageManager.Instance.OnChangeLanguage += OnChangeLanguage;
		SetLabel(LanguageManager.Instance.CurrentLanguage);
	}

	private void OnDisable()
	{
		LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
	}

	private void OnChangeLanguage(LanguageManager languageManager)
	{
		SetLabel(languageManager.CurrentLanguage);
	}

	protected virtual void SetLabel(string languageCode)
	{
		GetComponent<TextMeshPro>().text = LanguageManager.Instance.GetTextValue(_key);
	}
}
