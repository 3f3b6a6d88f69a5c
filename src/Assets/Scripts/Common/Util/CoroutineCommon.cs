/*
 * Runs an action after some seconds or after one frame by starting a coroutine on one hidden host
 * object. That object is made on first use and is not destroyed by scene loads, so callers need no
 * MonoBehaviour of their own.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// コルーチンによる遅延実行
/// </summary>
public class CoroutineCommon : MonoBehaviour {
	private static CoroutineCommon instance;

	private static CoroutineCommon Instance {
		get {
			// Unity's null check is also true for a destroyed host, so a new one is made in that
			// case.
			if (instance == null) {
				var obj = new GameObject("CoroutineCommon");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<CoroutineCommon>();
			}
			return instance;
		}
	}

	/// <summary>
	/// 指定秒数後に実行
	/// </summary>
	public static void CallWaitForSeconds(float seconds, Action action) {
		Instance.StartCoroutine(Instance.WaitForSeconds(seconds, action));
	}

	/// <summary>
	/// 1フレーム後に実行
	/// </summary>
	public static void CallWaitForOneFrame(Action action) {
		Instance.StartCoroutine(Instance.WaitForOneFrame(action));
	}

	private IEnumerator WaitForSeconds(float seconds, Action action) {
		yield return new WaitForSeconds(seconds);
		action();
	}

	private IEnumerator WaitForOneFrame(Action action) {
		yield return null;
		action();
	}
}
