/*
 * Renders one row of the gift history table. UpdateContent shows one of three prefab sub-objects
 * (acquired, sent, used) according to the item's history type, fills that sub-object's icon and
 * texts from the item's user gift, and stores the item in the public itemData field. An icon comes
 * from the download cache when a file for its URL exists. Otherwise a texture loader fetches it,
 * and the matching On...ImageLoaded handler caches it and, after a fixed delay, sets the cached
 * sprite. Cells are reused while scrolling, so each load callback checks that the cell still shows
 * the same URL before touching the icon.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
using Message = Dorroto.PriveFenClient.Sdk.Net.Message;

public class GiftHistoryTableViewCell : TableViewCell<GiftHistoryItemData>
{
    // ギフト獲得履歴セル情報
    [SerializeField]
    private GameObject acquisitionObject;

    // ギフト送付履歴セル情報
    [SerializeField]
    private GameObject sentObject;

    // ギフト利用履歴セル情報
    [SerializeField]
    private GameObject usedObject;

    // セルに表示している情報
    public GiftHistoryItemData itemData;

    /// <summary>
    /// 更新情報
    /// </summary>
    /// <param name="itemData">更新情報。</param>
    public override void UpdateContent(GiftHistoryItemData itemData)
    {
        // Each of the three SetActive calls tests the same history type, so only one sub-object is
        // visible. A type matching none of them hides all three and fills nothing.
        acquisitionObject.SetActive(itemData.historyType == GiftHistory.HistoryTabNum.ACQUISITION);
        if (itemData.historyType == GiftHistory.HistoryTabNum.ACQUISITION) {
            UpdateAcquisitionContent(itemData.userGift);
        }

        sentObject.SetActive(itemData.historyType == GiftHistory.HistoryTabNum.SENT);
        if (itemData.historyType == GiftHistory.HistoryTabNum.SENT) {
            UpdateSentContent(itemData.userGift);
        }

        usedObject.SetActive(itemData.historyType == GiftHistory.HistoryTabNum.USED);
        if (itemData.historyType == GiftHistory.HistoryTabNum.USED) {
            UpdateUsedContent(itemData.userGift);
        }

        // Stored after the branch methods have run. The load callbacks and the controller's
        // OnPressCell read this field, so it holds the item shown most recently.
        this.itemData = itemData;
    }

    /// <summary>
    /// ギフト獲得履歴セルの情報を更新する。
    /// </summary>
    /// <param name="userGift">ユーザギフト情報。</param>
    private void UpdateAcquisitionContent(UserBox_UserGift_TableJson userGift)
    {
        // FindDeep searches by name under the acquisition sub-object, so the prefab must keep
        // children named ImageIcon, TextGiftPlayer, TextGiftName and TextGiftDate there. The icon
        // is reactivated first because an earlier item without an image may have hidden it.
        Image icon = GameObjectHelper.FindDeep(acquisitionObject, "ImageIcon", true).GetComponent<Image>();
        icon.gameObject.SetActive(true);
        // There are three cases. A cached file for the URL gives an immediate 300x300 sprite. A
        // non-null URL with no file starts a download. A null URL hides the icon.
        if (ComUtil.IsExistFileWithUrl(userGift.campaign_item.image_url)) {
            icon.sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(userGift.campaign_item.image_url), 300, 300);
        } else if (userGift.campaign_item.image_url != null) {
            // 画像を取りに行く処理
            var loader = SA_WWWTextureLoader.Create();
            // The lambda captures userGift, the item this call was made for. If the cell shows an
            // item with a different URL, or none, when the texture arrives, the texture is only
            // cached and the icon is left alone.
            loader.OnLoad += (Texture2D tex) => {
                if (itemData != null && itemData.userGift.campaign_item.image_url == userGift.campaign_item.image_url) {
                    OnAcquisitionImageLoaded(tex);
                } else {
                    DLImage.CacheImage(tex, userGift.campaign_item.image_url);
                }
            };
            // OnLoad is subscribed before LoadTexture starts the request, so the handler is
            // attached whenever the loader raises it.
            loader.LoadTexture(userGift.campaign_item.image_url);
        } else {
            icon.gameObject.SetActive(false);
        }
        // The texts are filled in every case, including the null-URL one, so a reused cell never
        // keeps the previous gift's text.
        GameObjectHelper.FindDeep(acquisitionObject, "TextGiftPlayer", true).GetComponent<Text>().text = userGift.message;
        GameObjectHelper.FindDeep(acquisitionObject, "TextGiftName", true).GetComponent<Text>().text = TextUtil.TextYellow(userGift.campaign_item.coupon_name);
        // added_at is a Unix timestamp that TimeUtil formats for display after the "acquired at"
        // label.
        GameObjectHelper.FindDeep(acquisitionObject, "TextGiftDate", true).GetComponent<Text>().text = "獲得日時：" + TimeUtil.ConvertUnixTimeToString(userGift.added_at);
    }

    /// <summary>
    /// ギフト送付履歴セルの情報を更新する。
    /// </summary>
    /// <param name="userGift">ユーザギフト情報。</param>
    private void UpdateSentContent(UserBox_UserGift_TableJson userGift)
    {
        // Uses the same icon logic as the acquisition branch, applied to the sent sub-object's own
        // ImageIcon child.
        Image icon = GameObjectHelper.FindDeep(sentObject, "ImageIcon", true).GetComponent<Image>();
        icon.gameObject.SetActive(true);
        if (ComUtil.IsExistFileWithUrl(userGift.campaign_item.image_url)) {
            icon.sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(userGift.campaign_item.image_url), 300, 300);
        } else if (userGift.campaign_item.image_url != null) {
            // 画像を取りに行く処理
            var loader = SA_WWWTextureLoader.Create();
            loader.OnLoad += (Texture2D tex) => {
                if (itemData != null && itemData.userGift.campaign_item.image_url == userGift.campaign_item.image_url) {
                    OnSentImageLoaded(tex);
                } else {
                    DLImage.CacheImage(tex, userGift.campaign_item.image_url);
                }
            };
            loader.LoadTexture(userGift.campaign_item.image_url);
        } else {
            icon.gameObject.SetActive(false);
        }
        GameObjectHelper.FindDeep(sentObject, "TextGiftPlayer", true).GetComponent<Text>().text = userGift.message;
        GameObjectHelper.FindDeep(sentObject, "TextGiftName", true).GetComponent<Text>().text = TextUtil.TextYellow(userGift.campaign_item.coupon_name);
        // Sent rows also show the gift points earned, wrapped in blue markup, and take the date
        // from sent_at instead of added_at.
        GameObjectHelper.FindDeep(sentObject, "TextGetPoint", true).GetComponent<Text>().text = TextUtil.TextBlue("獲得ギフトpt：" + userGift.gift_point);
        GameObjectHelper.FindDeep(sentObject, "TextGiftDate", true).GetComponent<Text>().text = "送付日時：" + TimeUtil.ConvertUnixTimeToString(userGift.sent_at);
    }

    /// <summary>
    /// ギフト利用履歴セルの情報を更新する。
    /// </summary>
    /// <param name="userGift">ユーザギフト情報。</param>
    private void UpdateUsedContent(UserBox_UserGift_TableJson userGift)
    {
        // The used sub-object has no sender or point text; only the icon, the name and the used_at
        // date are set.
        Image icon = GameObjectHelper.FindDeep(usedObject, "ImageIcon", true).GetComponent<Image>();
        icon.gameObject.SetActive(true);
        if (ComUtil.IsExistFileWithUrl(userGift.campaign_item.image_url)) {
            icon.sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(userGift.campaign_item.image_url), 300, 300);
        } else if (userGift.campaign_item.image_url != null) {
            // 画像を取りに行く処理
            var loader = SA_WWWTextureLoader.Create();
            loader.OnLoad += (Texture2D tex) => {
                if (itemData != null && itemData.userGift.campaign_item.image_url == userGift.campaign_item.image_url) {
                    OnUsedImageLoaded(tex);
                } else {
                    DLImage.CacheImage(tex, userGift.campaign_item.image_url);
                }
            };
            loader.LoadTexture(userGift.campaign_item.image_url);
        } else {
            icon.gameObject.SetActive(false);
        }
        GameObjectHelper.FindDeep(usedObject, "TextGiftName", true).GetComponent<Text>().text = TextUtil.TextYellow(userGift.campaign_item.coupon_name);
        GameObjectHelper.FindDeep(usedObject, "TextGiftDate", true).GetComponent<Text>().text = "利用日時：" + TimeUtil.ConvertUnixTimeToString(userGift.used_at);
    }

    /// <summary>
    /// ギフト獲得履歴セルの画像が取得できた時の処理
    /// </summary>
    /// <param name="Image">取得した画像</param>
    private void OnAcquisitionImageLoaded(Texture2D Image)
    {
        // Reads the URL from the current itemData. The caller only invokes this when that URL
        // equals the one the load was started for, so both name the same image.
        DLImage.CacheImage(Image, itemData.userGift.campaign_item.image_url);
        // After DLIMAGE_DISPLAY_WAIT_SECONDS the sprite is read back from the cache by file name
        // at 512x512; an already-cached file is shown at 300x300. If the sprite is still null, the
        // icon keeps its current sprite.
        CoroutineCommon.CallWaitForSeconds(Constants.DLIMAGE_DISPLAY_WAIT_SECONDS, () => {
            // itemData is read again when the delay ends, so if the cell was reused in the
            // meantime, the sprite for the newer item's URL is looked up.
            Sprite spriteImage = DLImage.GetSprite(ComUtil.FilenameWithUrl(itemData.userGift.campaign_item.image_url), 512, 512);
            if (spriteImage != null) {
                Image gettingImage = GameObjectHelper.FindDeep(acquisitionObject, "ImageIcon", true).GetComponent<Image>();
                gettingImage.sprite = spriteImage;
            }
        });
    }

    /// <summary>
    /// ギフト送付履歴セルの画像が取得できた時の処理
    /// </summary>
    /// <param name="Image">取得した画像</param>
    private void OnSentImageLoaded(Texture2D Image)
    {
        // Same flow as OnAcquisitionImageLoaded, but it sets the sent sub-object's icon.
        DLImage.CacheImage(Image, itemData.userGift.campaign_item.image_url);
        CoroutineCommon.CallWaitForSeconds(Constants.DLIMAGE_DISPLAY_WAIT_SECONDS, () => {
            Sprite spriteImage = DLImage.GetSprite(ComUtil.FilenameWithUrl(itemData.userGift.campaign_item.image_url), 512, 512);
            if (spriteImage != null) {
                Image gettingImage = GameObjectHelper.FindDeep(sentObject, "ImageIcon", true).GetComponent<Image>();
                gettingImage.sprite = spriteImage;
            }
        });
    }

    /// <summary>
    /// ギフト利用履歴セルの画像が取得できた時の処理
    /// </summary>
    /// <param name="Image">取得した画像</param>
    private void OnUsedImageLoaded(Texture2D Image)
    {
        // Same flow as OnAcquisitionImageLoaded, but it sets the used sub-object's icon.
        DLImage.CacheImage(Image, itemData.userGift.campaign_item.image_url);
        CoroutineCommon.CallWaitForSeconds(Constants.DLIMAGE_DISPLAY_WAIT_SECONDS, () => {
            Sprite spriteImage = DLImage.GetSprite(ComUtil.FilenameWithUrl(itemData.userGift.campaign_item.image_url), 512, 512);
            if (spriteImage != null) {
                Image gettingImage = GameObjectHelper.FindDeep(usedObject, "ImageIcon", true).GetComponent<Image>();
                gettingImage.sprite = spriteImage;
            }
        });
    }
}
