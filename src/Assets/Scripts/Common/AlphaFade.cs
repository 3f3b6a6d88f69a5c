/*
 * Sets one alpha on every Graphic under this object, inactive ones included, and fades it to 1 or
 * 0 by coroutine, then calls an optional callback. Each fade starts from currentAlpha, the last
 * value set.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 子を含む全ての Graphic の透明度をフェードする
/// </summary>
public class AlphaFade : MonoBehaviour {
	private float currentAlpha = 1.0f;

	public void SetCurrentAlphaValue(float alpha) {
		currentAlpha = alpha;
		foreach (var graphic in GetComponentsInChildren<Graphic>(true)) {
			var color = graphic.color;
			color.a = alpha;
			graphic.color = color;
		}
	}

	public void Fadein(Action onComplete = null, float time = Constants.ANIMATION_TIME) {
		StartCoroutine(Fade(1.0f, time, onComplete));
	}

	public void Fadeout(Action onComplete = null, float time = Constants.ANIMATION_TIME) {
		StartCoroutine(Fade(0.0f, time, onComplete));
	}

	private IEnumerator Fade(float to, float time, Action onComplete) {
		float from = currentAlpha;
		for (float elapsed = 0.0f; elapsed < time; elapsed += Time.deltaTime) {
			SetCurrentAlphaValue(Mathf.Lerp(from, to, elapsed / time));
			yield return null;
		}
		// Sets the exact target, since the loop ends before elapsed/time reaches 1; with time 0
		// this is the only step.
		SetCurrentAlphaValue(to);
		if (onComplete != null) {
			onComplete();
		}
	}
}
