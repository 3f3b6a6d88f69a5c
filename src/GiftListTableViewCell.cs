/*
 * Shows one gift list row. UpdateContent copies the message, name, time limit and NEW flag into
 * the serialized UI fields. It sets the icon from the download cache or starts a texture load. The
 * item is kept in giftListItemData so that a load callback can tell whether the cell still shows
 * the same URL; if it does not, the texture is only cached.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using UnityEngine.UI;

public class GiftListTableViewCell : TableViewCell<GiftListItemData> 
{
    // ギフト一覧タブ
    [SerializeField]
    private Image iconImage;
    [SerializeField]
    private Text sendPlayerText;
    [SerializeField]
    private Text giftNameText;
    [SerializeField]
    private Text timeLimitText;
    [SerializeField]
    private GameObject newMark;
    [SerializeField]
    private Button detailButton;

    private GiftListItemData giftListItemData;

    /// <summary>
    /// 更新情報
    /// </summary>
    /// <param name="itemData">更新情報。</param>
    public override void UpdateContent(GiftListItemData itemData)
    {
        // A null item leaves the cell's previous contents unchanged.
        if (itemData != null) {
            sendPlayerText.text = itemData.message;
            giftNameText.text = TextUtil.TextYellow(itemData.giftName);
            timeLimitText.text = TextUtil.TextRed(itemData.timeLimit);
            newMark.SetActive(itemData.isNewGift);

            // 画像が取得できてない時の事を考えて画像はあるURLから作る
            string filename = ComUtil.FilenameWithUrl(itemData.imageUrl);
            // Stored before any load starts, so a callback compares against this item, or against
            // a later one if the cell is reused.
            this.giftListItemData = itemData;
            iconImage.gameObject.SetActive(true);
            if (ComUtil.IsExistFileWithUrl(filename)) {
                iconImage.sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(itemData.imageUrl), 300, 300);
            } else if (itemData.imageUrl != null) {
                // 画像を取りに行く処理
                var loader = SA_WWWTextureLoader.Create();
                // Copied into a local so the callback compares against the URL this load was for,
                // not the field, which can change.
                string url = itemData.imageUrl;
                loader.OnLoad += (Texture2D tex) => {
                    if (giftListItemData != null && giftListItemData.imageUrl == url) {
                        OnImageLoaded(tex);
                    } else {
                        DLImage.CacheImage(tex, url);
                    }
                };
                loader.LoadTexture(itemData.imageUrl);
            } else {
                iconImage.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 画像が取得できた時の処理
    /// </summary>
    /// <param name="Image">取得した画像</param>
    private void OnImageLoaded(Texture2D Image)
    {
        // When the delay ends, the URL is read from giftListItemData again, so a reused cell looks
        // up its newer item's image. A null sprite leaves the icon unchanged.
        DLImage.CacheImage(Image, giftListItemData.imageUrl);
        CoroutineCommon.CallWaitForSeconds(Constants.DLIMAGE_DISPLAY_WAIT_SECONDS, () => {
            Sprite spriteImage = DLImage.GetSprite(ComUtil.FilenameWithUrl(giftListItemData.imageUrl), 512, 512);
            if (spriteImage != null) {
                iconImage.sprite = spriteImage;
            }
        });

    }
}
