/*
 * Rewrites the Text every second with the time left until endUnixTime as colored h:mm:ss, then
 * calls onFinish.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 終了時刻までの残り時間を毎秒表示する
/// </summary>
[RequireComponent(typeof(Text))]
public class CountdownText : MonoBehaviour {
	public void StartCountdown(Constants.TextColorNum color, long endUnixTime, Action onFinish = null) {
		// Stops any earlier countdown on this object so only one of them writes the text.
		StopAllCoroutines();
		StartCoroutine(Countdown(color, endUnixTime, onFinish));
	}

	private IEnumerator Countdown(Constants.TextColorNum color, long endUnixTime, Action onFinish) {
		Text text = GetComponent<Text>();
		long remain;
		do {
			remain = Math.Max(UnixTime.CompereUnixTimeAndNow(endUnixTime), 0);
			text.text = TextUtil.TextWithColor(TimeUtil.SecondsValueToHMSString(remain, true), color);
			yield return new WaitForSeconds(1.0f);
		} while (remain > 0);
		if (onFinish != null) {
			onFinish();
		}
	}
}
