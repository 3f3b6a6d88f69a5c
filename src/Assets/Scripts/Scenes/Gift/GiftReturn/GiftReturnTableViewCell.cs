/*
 * Fills one gift table row with an item's name, time limit and icon. The icon comes from a locally
 * stored file when one exists for the URL. Otherwise it comes from a download, which is cached and
 * shown after a delay. With no URL, the icon is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftReturnTableViewCell: TableViewCell<GiftReturnItemData> {
    [SerializeField]
    private Image iconImage;
    [SerializeField]
    private Text giftNameText;
    [SerializeField]
    private Text timeLimitText;

    [SerializeField]
    private Button detailButton;


    /// <summary>
    /// Assigned last in UpdateContent, so it still names the item the row shows when a download
    /// finishes.
    /// </summary>
    private GiftReturnItemData giftReturnItemData;

    public override void UpdateContent(GiftReturnItemData itemData) {
        // A null item leaves the row unchanged.
        if (itemData != null) {
            giftNameText.text = TextUtil.TextYellow(itemData.giftName);
            timeLimitText.text = TextUtil.TextRed(itemData.timeLimit) ;

            string imageFileName = ComUtil.FilenameWithUrl(itemData.imageUrl);
            if (ComUtil.IsExistFileWithUrl(imageFileName) == true) {
                iconImage.sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(itemData.imageUrl), 300, 300);
            } else if (itemData.imageUrl != null) {
                SA_WWWTextureLoader loader = SA_WWWTextureLoader.Create();
                string requestedUrl = itemData.imageUrl;
                loader.OnLoad += (Texture2D image) => {
                    // If the row now shows a different item, the image is only cached, so a late
                    // download never overwrites the newer icon.
                    if (giftReturnItemData != null && giftReturnItemData.imageUrl == requestedUrl) {
                        OnImageLoaded(image);
                    } else {
                        DLImage.CacheImage(image, requestedUrl);
                    }
                };
                loader.LoadTexture(itemData.imageUrl);
            }
            else {
                iconImage.gameObject.SetActive(false);
            }

            giftReturnItemData = itemData;
        }
    }

    private void OnImageLoaded(Texture2D Image) {
        DLImage.CacheImage(Image, giftReturnItemData.imageUrl);
        CoroutineCommon.CallWaitForSeconds(Constants.DLIMAGE_DISPLAY_WAIT_SECONDS, () => {
            // Reads the current item's URL after the wait, and keeps the previous sprite when none
            // is found.
            Sprite sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(giftReturnItemData.imageUrl), 512, 512);
            if (sprite != null) {
                iconImage.sprite = sprite;                
            }
        });
    }
}
