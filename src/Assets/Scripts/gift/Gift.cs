using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;
using UniRx;
using UniRx.Diagnostics;
using UnityEngine.UI;

/// <summary>
/// Tab screen for the gift list and gift history, and it also shows the player's gift rank and the
/// number of unread gifts.
/// </summary>
public class Gift : CanvasBase {
	// ギフトタブ種別
	public enum GiftButtonNum {
		LIST,
		HISTORY,
	}

	[UnityEngine.SerializeField]
	private GameObject giftRankObject;
	[UnityEngine.SerializeField]
	private GameObject badgeObject;

	// チュートリアルページ用の変数
	[UnityEngine.SerializeField]
	private GiftPageTutorial Tutorial;
	private const string GIFT_PAGE_TUTORIAL = "gift_page_tutorial";
	private const int TutorialCount = 2;

	// ギフトボタン表・リスト
	private Dictionary<string, GiftButtonNum> giftButtonDictonary = new Dictionary<string, GiftButtonNum>() {
		{"ButtonGiftList",GiftButtonNum.LIST},
		{"ButtonHistoryGift",GiftButtonNum.HISTORY},
	};
	private List<GameObject> giftButtonArray = new List<GameObject>();

	/// <summary>
	/// Tutorial must be assigned in the inspector, because Awake dereferences it.
	/// </summary>
	protected override void Awake() {
		// スライドイン終了時にチュートリアル再生
		CallbackFinishSlidein(Tutorial.Play);

		base.Awake();
	}

	// DataManagerを初期化後に呼び出される
	public override void Init() {
		InitDisplay();
	}

	private void InitDisplay() {
		GameObjectHelper.FindDeep(giftRankObject, "TextCurrentRank", false).GetComponent<Text>().text = MakeCurrentRankText();
		GameObjectHelper.FindDeep(giftRankObject, "TextRequirePoint", false).GetComponent<Text>().text = MakeRequireGiftPointText();

		InitBadge();
		InitButton();
	}

	// バッジ初期化
	private void InitBadge() {
		ComUtil.BadgeDisplay(badgeObject, DataManager.UserGiftCountUnreadResponse.UnreadCount);
		// ナビゲーションのバッジ表示
		if (navigationScript != null) {
			navigationScript.UpdateBadgeDisplay();
		}
	}

	private void InitButton() {
		// Fills giftButtonArray in enum order, so index (int)GiftButtonNum matches its button.
		// Every enum value needs a key in giftButtonDictonary, or First throws.
		foreach (GiftButtonNum num in Enum.GetValues(typeof(GiftButtonNum))) {
			// キャプチャ
			GiftButtonNum tmp = num;
			// ダイナミックロードしたボタンオブジェクト取得
			GameObject obj = GameObjectHelper.FindDeep(transform, giftButtonDictonary.First(c => c.Value == tmp).Key, false);
			// ダイナミックロードしたボタンオブジェクト配列に格納
			giftButtonArray.Add(obj);

			var button = obj.GetComponent<Button>();
			// Taps that arrive within BUTTON_DISABLE_TIME ms of a handled tap are dropped.
			button.OnClickAsObservable().ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME)).Subscribe(_ => {
				// The GameObject name is looked up in giftButtonDictonary later, so it must match
				// a key exactly.
				OnTappedGiftButton(button.name);
			});
		}
	}

	// 現在のプレイヤーランクを文字列に変換する
	private string MakeCurrentRankText() {
		var userData = DataManager.UserLookupResponse.UserData;

		// First throws if no key in GiftRankTypeDictonary maps to PLATINUM.
		string rankStr = Constants.GiftRankTypeDictonary.First(c => c.Value == Constants.PlayerRankNum.PLATINUM).Key;

		// ランクがnullの場合はプラチナランク
		if (userData.gift_rank != null) {
			rankStr = userData.gift_rank;
		}

		// ランクが毎月リセットされて、ポイントが保持されている
		// 再ログイン時にかならず取得されてしまうためここでポイント表示をリセットする
		int point = 0;
		if (userData.gift_point.HasValue) {
			point = userData.gift_point.Value;
		}

		// rankStr must be a key of GiftRankTypeDictonary. A missing gift_point shows as "(0pt)".
		return "ランク：" + TextUtil.TextPink(Constants.GiftRankTypeResDictonary[Constants.GiftRankTypeDictonary[rankStr]] + "(" + point + "pt)");
	}

	// ギフトポイントの足りない量の文字列に変換する
	private string MakeRequireGiftPointText() {
		var userData = DataManager.UserLookupResponse.UserData;

		// 現在のポイント
		int point = 0;
		if (userData.gift_point.HasValue) {
			point = userData.gift_point.Value;
		}

		// 次ランクに必要なポイント
		int remain = 0;
		if (userData.next_gift_point.HasValue) {
			remain = userData.next_gift_point.Value;
		}

		string nextRankStr = Constants.GiftRankTypeDictonary.First(c => c.Value == Constants.PlayerRankNum.PLATINUM).Key;

		// ランクがnullの場合はプラチナランク
		if (userData.next_gift_rank != null) {
			nextRankStr = userData.next_gift_rank;
		}

		// next_gift_point is a total and not a remainder. For example, 500 required with 320 held
		// shows "あと180pt".
		return TextUtil.TextYellow("あと" + ComUtil.ClampMin(remain - point, 0) + "ptで翌月" + Constants.GiftRankTypeResDictonary[Constants.GiftRankTypeDictonary[nextRankStr]] + "ランク");
	}

	public void OnTappedGiftButton(string name) {
		SoundManager.PlaySE(SeNum.UI_TAP);

		if (navigationScript != null) {
			// Throws KeyNotFoundException if name is not a key of giftButtonDictonary.
			navigationScript.OnTappedButtonGift(giftButtonDictonary[name]);
		}
	}
}
