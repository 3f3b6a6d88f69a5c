/*
 * Relays the Noah SDK's string callbacks to delegates stored on Noah.Instance and ties the SDK
 * session to pause, resume and destroy. Most handlers decode the argument with NewJSON into a
 * Hashtable and pass it to the matching delegate, logging a warning in debug builds when that
 * delegate is null. The banner and reward view handlers feed two delegates each, the banner one
 * may close the banner instead, and the two view-closed handlers forward the raw string undecoded.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using NoahUnity;

public class BaseNoahHandler : MonoBehaviour, NoahHandlerInterface {

	public void Awake() {
		GFTLog.D ("Noah. BaseNoahHandler.Awake.");

		// Keeps this object alive across scene loads, so its handlers and lifecycle hooks outlive
		// any single scene.
		DontDestroyOnLoad(transform.gameObject);
	}

	public void Start() {
		GFTLog.D ("Noah. BaseNoahHandler.Start.");
	}
	
	public void OnApplicationPause(bool flag) {
		GFTLog.D ("Noah. BaseNoahHandler.OnApplicationPause / flag = " + flag);
		// On pause the banner is closed and the SDK suspended; on resume the SDK is resumed and
		// then reconnected with the NoahUtil key and action ID constants, so every return to the
		// foreground issues a new Connect.
		if (flag == true) {
			Noah.Instance.CloseBanner ();
			Noah.Instance.Suspend ();
		} else {
			Noah.Instance.Resume ();
			Noah.Instance.Connect ( NoahUtil.CONSUMER_KEY, NoahUtil.SECRET_KEY, NoahUtil.ACTION_ID);
		}
	}

	public void OnDestroy() {
		if( Debug.isDebugBuild ) {
			GFTLog.D ("Noah. OnDestroy.");
		}

		// Runs in every build; only the log above is limited to debug builds.
		Noah.Instance.Suspend ();
		Noah.Instance.Close ();
	}
	
	public void On15minutes() {

	}
	
	//!	コミットAPI のコールバックです。
	public void OnCommit(string arg) {
		// The decoded value is cast with as, so a payload whose top level is not a JSON object
		// reaches the delegate as null; the handlers below follow the same decode-then-forward
		// pattern.
		var json = NewJSON.JsonDecode(arg) as Hashtable;
		if ( Noah.Instance.commitCallback != null ) {
			Noah.Instance.commitCallback (json);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined commitCallback");
		}
	}
	
	//!	コネクト API のコールバックです。
	public void OnConnect(string arg) {
		var json = NewJSON.JsonDecode(arg) as Hashtable;
		if ( Noah.Instance.connectCallback != null ) {
			Noah.Instance.connectCallback (json);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined connectCallback");
		}
	}
	
	//!	ポイント削除 API のコールバックです。
	public void OnDelete(string arg) {
		var json = NewJSON.JsonDecode(arg) as Hashtable;
		if ( Noah.Instance.deleteCallback != null ) {
			Noah.Instance.deleteCallback (json);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined deleteCallback");
		}
	}
	
	//!	ポイント獲得 API のコールバックです。
	public void OnGetPoint(string arg) {
		var json = NewJSON.JsonDecode(arg) as Hashtable;
		if ( Noah.Instance.getPointCallback != null ) {
			Noah.Instance.getPointCallback (json);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined getPointCallback");
		}
	}
	
	//!	GUID 発行 API のコールバックです。
	public void OnGUID(string arg) {
		var json = NewJSON.JsonDecode(arg) as Hashtable;
		if ( Noah.Instance.GUIDCallback != null ) {
			Noah.Instance.GUIDCallback (json);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined GUIDCallback");
		}
	}
	
	//!	商品購入 API のコールバックです。
	public void OnPurchased(string arg) {
		var json = NewJSON.JsonDecode(arg) as Hashtable;
		if ( Noah.Instance.purchasedCallback != null ) {
			Noah.Instance.purchasedCallback (json);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined purchasedCallback");
		}
	}
	
	//!	ポイント消費 API のコールバックです。
	public void OnUsedPoint(string arg) {
		var json = NewJSON.JsonDecode(arg) as Hashtable;
		if ( Noah.Instance.usedPointCallback != null ) {
			Noah.Instance.usedPointCallback (json);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined usedPointCallback");
		}
	}

	//!	バナービュー取得 API のコールバックです。
	public void OnBannerView(string arg) {
		var json = NewJSON.JsonDecode(arg) as Hashtable;

		// When NoahUtil.ShowBannerFlag is false the banner is closed and neither banner delegate
		// runs; the decode above still happens first.
		if(!NoahUtil.ShowBannerFlag){
			Noah.Instance.CloseBanner();
			return;
		}

		if ( Noah.Instance.getBannerViewCallback != null ) {
			Noah.Instance.getBannerViewCallback (json);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined getBannerViewCallback");
		}
		
		// Checked separately from the get delegate, so either can be set alone and the missing one
		// only logs a warning.
		if ( Noah.Instance.showBannerViewCallback != null ) {
			Noah.Instance.showBannerViewCallback (json);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined showBannerViewCallback");
		}
	}

	//!	レビュー案内 API のコールバックです。
	public void OnReview(string arg) {
		var json = NewJSON.JsonDecode(arg) as Hashtable;
		if ( Noah.Instance.reviewCallback != null ) {
			Noah.Instance.reviewCallback (json);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined reviewCallback");
		}
	}

	//!	リワードビュー取得 API のコールバックです。
	public void OnRewardView(string arg) {
		var json = NewJSON.JsonDecode(arg) as Hashtable;
		if ( Noah.Instance.getRewardViewCallback != null ) {
			Noah.Instance.getRewardViewCallback (json);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined getRewardViewCallback");
		}
		
		// As with banners, the get and show delegates are invoked in that order and each is
		// null-checked on its own.
		if ( Noah.Instance.showRewardViewCallback != null ) {
			Noah.Instance.showRewardViewCallback (json);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined showRewardViewCallback");
		}
	}

	//!	オファー表示 API のコールバックです。
	public void OnOffer(string arg) {
		var json = NewJSON.JsonDecode(arg) as Hashtable;
		if ( Noah.Instance.offerCallback != null ) {
			Noah.Instance.offerCallback (json);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined offerCallback");
		}
	}
	
	//!	ショップ表示 API のコールバックです。
	public void OnShop(string arg) {
		var json = NewJSON.JsonDecode(arg) as Hashtable;
		if ( Noah.Instance.shopCallback != null ) {
			Noah.Instance.shopCallback (json);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined shopCallback");
		}
	}
	
	//!	バナーウォール表示 API で表示された広告が閉じられた時に発生
	public void NoahBannerWallViewControllerDidFnish(string arg) {
		// This handler and the one below pass arg straight through as a string, without JSON
		// decoding.
		if ( Noah.Instance.noahBannerWallViewControllerDidFnishCallback != null ) {
			Noah.Instance.noahBannerWallViewControllerDidFnishCallback (arg);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined noahBannerWallViewControllerDidFnishCallback");
		}
	}
	
	//!	オファー表示 API で表示された広告が閉じられた時に発生
	public void NoahOfferViewControllerDidDisappear(string arg) {
		if ( Noah.Instance.noahOfferViewControllerDidDisappearCallback != null ) {
			Noah.Instance.noahOfferViewControllerDidDisappearCallback (arg);
		} else {
			if (Debug.isDebugBuild) GFTLog.W ("Noah. Undefined noahOfferViewControllerDidDisappearCallback");
		}
	}
}
