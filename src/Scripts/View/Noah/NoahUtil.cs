/*
 * Drives the Noah SDK singleton. InitGift makes sure a BaseNoahHandler object exists to receive
 * the SDK's callbacks. It then installs a connect callback that sets OfferFlag before passing the
 * result on, and connects with the fixed keys. ShowOffer installs an offer callback that turns the
 * result table into a retry count, a state and a success flag, then opens the wall.
 */
using System;
using UnityEngine;
using NoahUnity;

/// <summary>
/// Noah (広告・オファーウォール SDK) の呼び出し
/// </summary>
public static class NoahUtil {
	public const string CONSUMER_KEY = "PRIVEFEN_NOAH_CONSUMER_KEY";
	public const string SECRET_KEY = "PRIVEFEN_NOAH_SECRET_KEY";
	public const string ACTION_ID = "PRIVEFEN_NOAH_ACTION_ID";

	/// <summary>
	/// オファーウォールを出せるか (コネクト成功で true)
	/// </summary>
	public static bool OfferFlag { get; private set; }
	/// <summary>
	/// バナーを出すか
	/// </summary>
	public static bool ShowBannerFlag { get; set; }

	/// <summary>
	/// SDK のコールバックを受けるハンドラを用意してコネクトする
	/// </summary>
	public static void InitGift(string code, NoahCallback connectCallback) {
		if (UnityEngine.Object.FindObjectOfType<BaseNoahHandler>() == null) {
			new GameObject("NoahHandler").AddComponent<BaseNoahHandler>();
		}
		// Each call replaces the previous connect callback; nothing shown here sets OfferFlag back
		// to false.
		Noah.Instance.connectCallback = json => {
			OfferFlag = true;
			if (connectCallback != null) {
				connectCallback(json);
			}
		};
		Noah.Instance.Connect(CONSUMER_KEY, SECRET_KEY, ACTION_ID);
	}

	/// <summary>
	/// オファーウォールを表示する (結果は SDK の offer コールバックで返る)
	/// </summary>
	public static void ShowOffer(string code, Action<int, Noah.ResultState, bool> callback) {
		Noah.Instance.offerCallback = json => {
			// A null table gives failure and retry 0; a missing "result" or "retry" key reads as
			// false or 0, because Convert maps a null object to those values.
			bool isSuccess = json != null && Convert.ToBoolean(json["result"]);
			callback(Convert.ToInt32(json != null ? json["retry"] : 0), isSuccess ? Noah.ResultState.Success : Noah.ResultState.Failure, isSuccess);
		};
		Noah.Instance.Offer();
	}
}
