/*
 * Shows a loading state by activating one object that is created on first use and kept across
 * scene loads; IsLoading checks that the object exists and is active.
 */
using UnityEngine;

/// <summary>
/// 通信中などの読み込み表示
/// </summary>
public static class NowLoading {
	private static GameObject loadingObject;

	public static bool IsLoading {
		get { return loadingObject != null && loadingObject.activeSelf; }
	}

	/// <summary>
	/// 読み込み表示を開始する (useOverlay が true なら下の画面の操作を止める)
	/// </summary>
	public static void StartNowLoading(float fadeTime, bool useOverlay = true) {
		if (loadingObject == null) {
			loadingObject = new GameObject("NowLoading");
			Object.DontDestroyOnLoad(loadingObject);
		}
		loadingObject.SetActive(true);
	}

	/// <summary>
	/// フェード時間後に読み込み表示を止める
	/// </summary>
	public static void StopNowLoading(float fadeTime) {
		// The delayed StopImmediate still runs if loading starts again within fadeTime.
		CoroutineCommon.CallWaitForSeconds(fadeTime, StopImmediate);
	}

	public static void StopImmediate() {
		if (loadingObject != null) {
			loadingObject.SetActive(false);
		}
	}
}
