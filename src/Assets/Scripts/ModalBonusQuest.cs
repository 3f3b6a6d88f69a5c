/*
 * Shows the bonus quest modal. Show creates it through ModalBase, fills the body text, banner and
 * remaining time from the options, then starts the opening transition a frame later. A banner
 * whose file is not stored yet is downloaded and cached, then shown after a fixed wait.
 */
using UnityEngine;
using UnityEngine.UI;

// モーダルオプション
public class ModalBonusQuestOptions : ModalBaseOptions
{
	public Constants.BonusQuestTypeNum bonusType;	// ボーナスクエストの種類
	public string bannerUrl;	// バナー画像のURL
	public int timeLimitTime;	// 終了時間
}


// モーダル
public class ModalBonusQuest : ModalBase
{
	[SerializeField]
	private Image bannerEventsImage;
	[SerializeField]
	private Text timeLimitText;
	
	/// <summary>
	/// Kept so the download callback knows which URL to cache and read back.
	/// </summary>
	private string bannerUrl;
	
	public ModalBonusQuest ()
	{
	}
	
	public static ModalBonusQuest Show (ModalBonusQuestOptions options = null)
	{
		ModalBase modalView = ModalBase.Show ("ModalBonusQuest", "ボーナスクエスト解放！", null, options);
		((ModalBonusQuest)modalView).UpdateContent (options);
		CoroutineCommon.CallWaitForOneFrame (() => ((ModalBonusQuest)modalView).OpenTransition (null));
		return (ModalBonusQuest)modalView;
	}
	
	public void UpdateContent (ModalBonusQuestOptions options = null)
	{
		if (options != null) {
			// NONE gives an empty body, GOLD picks the gold message, and any other type gets the
			// experience message.
			bodyText.text = TextUtil.TextYellow(options.bonusType == Constants.BonusQuestTypeNum.NONE ? string.Empty : (options.bonusType == Constants.BonusQuestTypeNum.GOLD ? "ゴールド大量ゲットのチャンス！" : "経験値大量ゲットのチャンス！"));
			// バナー画像
			if (ComUtil.IsExistFileWithUrl (options.bannerUrl)) {
				this.bannerEventsImage.sprite = DLImage.GetSprite (ComUtil.FilenameWithUrl (options.bannerUrl), 576, 136);
			} else if (options.bannerUrl != null) {
				// ダウンロード
				this.bannerUrl = options.bannerUrl;
				// A non-null URL without a stored file is downloaded asynchronously, and the image
				// stays unchanged until OnBannerImageLoaded runs.
				SA_WWWTextureLoader loader = SA_WWWTextureLoader.Create ();
				loader.OnLoad += OnBannerImageLoaded;
				loader.LoadTexture (options.bannerUrl);
			} else {
				// With no URL, the banner is hidden.
				this.bannerEventsImage.gameObject.SetActive (false);
			}
			
			// 終了時間
			timeLimitText.text = string.Format ("終了まで{0}", TextUtil.TextRed(TimeUtil.SecondsValueToDHMString (options.timeLimitTime)));
		}
	}

	// バナー画像のダウンロード完了
	private void OnBannerImageLoaded (Texture2D Image)
	{
		DLImage.CacheImage (Image, this.bannerUrl);
		// 再取得
		CoroutineCommon.CallWaitForSeconds (Constants.DLIMAGE_DISPLAY_WAIT_SECONDS, () => {
			// Reads the cached file back by its URL-derived name; a null sprite leaves the current
			// image in place.
			Sprite sprite = DLImage.GetSprite (ComUtil.FilenameWithUrl (bannerUrl), 512, 512);
			if (sprite != null) {
				this.bannerEventsImage.sprite = sprite;
			}
		});
	}



}
