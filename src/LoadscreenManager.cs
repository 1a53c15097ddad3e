using System;
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The load screen camera (GUI/LoadscreenCameraPrefab): shows the LoadScreen and its tip, loads the
/// scene behind them and hides them once the new scene is up.
/// </summary>
public class LoadscreenManager : MonoBehaviour
{
	[SerializeField]
	private LoadScreen _loadScreen;
	[SerializeField]
	private LocalizationLabelLoadScreen _label;
	[SerializeField]
	private float _fadeTime = 0.5f;
	[SerializeField]
	private float _showTime = 1f;

	/// <summary>
	/// onShown runs as the screen starts to show (only with the screen); onLoaded runs after
	/// the new scene is up and the screen has gone.
	/// </summary>
	public void LoadScene(string sceneName, bool showScreen, bool fade, Action onShown, Action onLoaded)
	{
		StartCoroutine(Loading(sceneName, showScreen, fade, onShown, onLoaded));
	}

	private IEnumerator Loading(string sceneName, bool showScreen, bool fade, Action onShown, Action onLoaded)
	{
		if (showScreen) {
			SetScreenActive(true);
			onShown();
			// A fade starts from transparent, a pop shows at once.
			SetAlpha(fade ? 0f : 1f, 0f);
			if (fade) {
				SetAlpha(1f, _fadeTime);
				yield return new WaitForSeconds(_fadeTime);
			}
		}
		SceneManager.LoadScene(sceneName);
		// The scene is replaced at the end of this frame and runs from the next one.
		yield return null;
		if (showScreen) {
			yield return new WaitForSeconds(_showTime);
			if (fade) {
				SetAlpha(0f, _fadeTime);
				yield return new WaitForSeconds(_fadeTime);
			}
			SetScreenActive(false);
		}
		onLoaded();
	}

	private void SetScreenActive(bool active)
	{
		_loadScreen.gameObject.SetActive(active);
		_label.gameObject.SetActive(active);
	}

	private void SetAlpha(float alpha, float duration)
	{
		foreach (var sprite in GetComponentsInChildren<tk2dBaseSprite>()) {
			if (duration > 0f)
				sprite.SetAlpha(alpha, duration);
			else
				sprite.color = WithAlpha(sprite.color, alpha);
		}
		foreach (var text in GetComponentsInChildren<TextMeshPro>()) {
			if (duration > 0f)
				DOTween.ToAlpha(() => text.color, x => text.color = x, alpha, duration);
			else
				text.color = WithAlpha(text.color, alpha);
		}
	}

	private static Color WithAlpha(Color color, float alpha)
	{
		color.a = alpha;
		return color;
	}
}
