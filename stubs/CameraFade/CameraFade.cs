// Replacement for CameraFade (community script that fades the screen to a colour): nothing is drawn; the fade runs
// on the engine's frame loop and calls back once its delay and duration have passed.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	static CameraFade instance;
	float remaining;
	Action onFadeFinish;

	public static void StartAlphaFade(Color newScreenOverlayColor, bool isFadeIn, float fadeDuration, float fadeDelay, Action OnFadeFinish)
	{
		if (instance == null) instance = new GameObject("CameraFade").AddComponent<CameraFade>();
		instance.remaining = fadeDelay + fadeDuration;
		instance.onFadeFinish = OnFadeFinish;
		instance.enabled = true;
	}

	void Update()
	{
		if ((remaining -= Time.deltaTime) > 0f) return;
		enabled = false;
		var finish = onFadeFinish;
		onFadeFinish = null;
		finish?.Invoke();
	}
}
