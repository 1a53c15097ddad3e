/*
 * Tweens only the alpha of a tk2d sprite to a value over a duration.
 */
using DG.Tweening;

public static class Tk2dSpriteExtensions
{
	public static void SetAlpha(this tk2dBaseSprite sprite, float alpha, float duration)
	{
		DOTween.ToAlpha(() => sprite.color, x => sprite.color = x, alpha, duration);
	}
}
