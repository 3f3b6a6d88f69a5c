/*
 * Fills a gift detail screen from the gift selected in DataManager, with different layouts for the
 * acquisition and receipt tabs, and lets the player redeem the coupon or return the gift. Init
 * runs InitDisplay once DataManager is ready. The use-code button opens a confirmation modal whose
 * positive button calls UseGift, which sends the coupon-use request and, after the modal closes,
 * either opens the coupon link or shows the code modal.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using static Dorroto.PriveFenClient.Sdk.Net.Message;
using UniRx;
using UniRx.Diagnostics;
using UnityEngine.UI;

public class GiftDetail : CanvasBase {
	// Giftのプレーヤー名
	[UnityEngine.SerializeField]
	private GameObject giftNameObject;

	// Giftを送ってきたプレーヤー
	[UnityEngine.SerializeField]
	private GameObject sendPlayerObject;

	// Gift情報表示
	[UnityEngine.SerializeField]
	private GameObject giftInfoObject;

	// チュートリアル用の変数
	[UnityEngine.SerializeField]
	private GiftDetailPageTutorial Tutorial;

	/// <summary>
	/// Holds the TextReturnGift label, whose wording InitDisplay sets for each tab.
	/// </summary>
	[UnityEngine.SerializeField]
	private GameObject buttonObject;

	/// <summary>
	/// Shown only when remain_time_to_boost is present and not above zero.
	/// </summary>
	[UnityEngine.SerializeField]
	private GameObject bonusAnnounceObject;

	/// <summary>
	/// Hooks the tutorial to the end of the slide-in, before base.Awake runs.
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

		// The fields below are read without null checks, so Select_Gift, its campaign_item and
		// coupon (and from_user for receipts) must be set before Init.
		Dorroto.PriveFenClient.Sdk.Model.UserBox_UserGift_TableJson giftData = DataManager.Select_Gift;

		// コードを利用
		if (DataManager.GiftType == GiftList.ListTabNum.ACQUISITION) {

			// Gift送付者は非表示
			sendPlayerObject.SetActive(false);

			// ギフト画像表示
			GameObject imageGift = GameObjectHelper.FindDeep(giftInfoObject, "ImageGift", true);
			// In the acquisition layout the image sits under giftInfoObject; the receipt branch
			// uses the copy under sendPlayerObject instead.
			imageGift.SetActive(true);
			imageGift.GetComponent<Image>().sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(giftData.campaign_item.image_url), 300, 300);

			// 受け取ったギフトをフレンドに贈る表示
			GameObjectHelper.FindDeep(buttonObject, "TextReturnGift", false).GetComponent<Text>().text = "フレンドに贈る";
		} else if (DataManager.GiftType == GiftList.ListTabNum.RECEIPT) {

			// Gift送付者表示
			GameObjectHelper.FindDeep(sendPlayerObject, "TextContentBase", false).GetComponent<Text>().text = TextUtil.TextYellow(giftData.from_user.name);

			// ギフト画像
			GameObjectHelper.FindDeep(sendPlayerObject, "ImageGift", true).GetComponent<Image>().sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(giftData.campaign_item.image_url), 300, 300);

			// 受け取ったギフトをお返し表示
			GameObjectHelper.FindDeep(buttonObject, "TextReturnGift", false).GetComponent<Text>().text = "ギフトをお返し";

		}

		// A null remaining time hides the announcement just like a positive one; for example 0 or
		// -5 shows it and 120 hides it.
		if (DataManager.UserLookupResponse.result.data.remain_time_to_boost == null
		    || DataManager.UserLookupResponse.result.data.remain_time_to_boost > 0) {
			bonusAnnounceObject.SetActive(false);
		} else {
			bonusAnnounceObject.SetActive(true);
		}

		// ギフト名
		GameObjectHelper.FindDeep(giftNameObject, "TextGiftName", false).GetComponent<Text>().text = TextUtil.TextYellow(giftData.campaign_item.coupon_name);

		// ギフト取得日時
		GameObjectHelper.FindDeep(giftInfoObject, "TextContentBase1", false).GetComponent<Text>().text = TextUtil.TextYellow(giftData.created_at == 0 ? "無期限" : TimeUtil.ConvertUnixTimeToString(giftData.created_at, false));

		// ギフト使用期限
		long limitDateTime = giftData.coupon.expired_at == null ? 0 : (long)giftData.coupon.expired_at;
		// A missing expiry was turned into 0 above, so it shows the no-limit label instead of a
		// date.
		GameObjectHelper.FindDeep(giftInfoObject, "TextContentBase2", false).GetComponent<Text>().text = TextUtil.TextRed(limitDateTime == 0 ? "無期限" : TimeUtil.ConvertUnixTimeToString(limitDateTime, false) + "まで");

		// The lookup throws if display_type is not a key of CouponTypeDictonary; only the TEXT
		// type shows the annotation.
		var type = Constants.CouponTypeDictonary[giftData.coupon.display_type];
		if (type == Constants.CouponTypeNum.TEXT) {
			GameObjectHelper.FindDeep(giftInfoObject, "TextAnnotationAmazon", true).SetActive(true);
		} else {
			GameObjectHelper.FindDeep(giftInfoObject, "TextAnnotationAmazon", true).SetActive(false);
		}
	}

	protected override void Start() {
		base.Start();
	}

	// Update is called once per frame
	protected override void Update() {
		base.Update();
	}

	public void OnTappedUseCodeButton() {
		SoundManager.PlaySE(SeNum.UI_TAP);

		//使用確認してから取得するので、リザルトはシーン上では保持しないようにする。
		ModalConfirmGiftCode modal = null;
		// modal is declared first so both delegates capture the variable and see the shown
		// instance; with auto-close off, the delegates close it themselves.
		modal = ModalConfirmGiftCode.Show(new ModalConfirmGiftCodeOptions() {
			type = DataManager.GiftType,
			useAutoClose = false,
			negativeButtonDelegate = () => {
				if (modal != null) {
					modal.CloseTransition(() => { });
				}
			},
			positiveButtonDelegate = () => {
				// The modal stays open while the request runs; UseGift closes it only when the
				// response does not set IsShowDialog.
				UseGift(modal);
			},
		});
	}

	public void OnTappedReturnGiftButton() {
		SoundManager.PlaySE(SeNum.UI_TAP);

		if (navigationScript != null) {
			navigationScript.OnTappedButtonGiftReturn();
		}
	}

	private void UseGift(ModalBase modal) {

		var pro = new Procedures(this, true);

		pro.DorrotoGiftUserGiftUseCouponRequest(m => {
			// When the response sets IsShowDialog, the modal is left open and nothing else
			// happens.
			if (m.IsShowDialog) {
				return;
			}
			// 使用確認モーダルが閉じていたら何もしない。
			if (modal == null) {
				return;
			}
			modal.CloseTransition(() => {
				// Runs inside the close callback, so the link or code modal appears once the
				// confirmation is gone. URL coupons open CouponLink; every other type shows the
				// code, name and expiry, with an ExpiredAt of 0 shown as no limit.
				if (DataManager.UserGiftUseCouponResponse.CouponType == Constants.CouponTypeNum.URL) {
					Application.OpenURL(DataManager.UserGiftUseCouponResponse.CouponLink);
				} else {
					ModalUseGiftCodeAmazon.Show(new ModalUseGiftCodeAmazonOptions() {
						giftCode = DataManager.UserGiftUseCouponResponse.CouponCode,
						giftTitle = DataManager.UserGiftUseCouponResponse.CouponName,
						limitDateTime = DataManager.UserGiftUseCouponResponse.ExpiredAt == 0 ? "無期限" : TimeUtil.ConvertUnixTimeToString(DataManager.UserGiftUseCouponResponse.ExpiredAt, false) + "まで",
					});
				}
			});
		}, DataManager.Select_Gift.id.Value);
	}
}
