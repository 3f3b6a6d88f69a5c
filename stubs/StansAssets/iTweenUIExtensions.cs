// Replacement for iTweenUIExtensions (uGUI add-on to Stan's Assets' iTween): moves a RectTransform's anchoredPosition
// with an iTween value tween on its object, then calls back.
using System;
using StansAssets.Animation;
using UnityEngine;

public static class iTweenUIExtensions
{
	public static void MoveTo(this RectTransform rect, Vector2 anchoredPosition, float time, float delay, iTween.EaseType easeType, Action onComplete)
	{
		Vector2 start = rect.anchoredPosition;
		iTween.ValueTo(rect.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", time, "delay", delay, "easetype", easeType,
			"onstart", (Action<object>)(_ => start = rect.anchoredPosition),
			"onupdate", (Action<object>)(t => rect.anchoredPosition = start + (anchoredPosition - start) * (float)t),
			"oncomplete", (Action<object>)(_ => onComplete?.Invoke())));
	}
}
