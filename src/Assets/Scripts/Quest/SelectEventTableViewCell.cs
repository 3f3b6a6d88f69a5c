/*
 * Event banner cell that turns a cached image into a sprite at once. Otherwise it downloads the
 * image; when the download ends, the cell shows it only if it still holds the same URL, and if not
 * it just caches the texture. A shown image appears after caching and a fixed wait of some
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectEventTableViewCell : TableViewCell<SelectEventItemData> {

    [SerializeField]
    private Image bannerImage;

    SelectEventItemData eventItemData;

    /// <summary>
    /// 表示する要素の更新処理
    /// </summary>
    public override void UpdateContent (SelectEventItemData itemData)
    {
        if (itemData != null && itemData.bannerUrl != null) {
            eventItemData = itemData;
            // cacheされていたらDLImageを参照する
            // キャッシュ取得・画像取得は失敗しないと思うので特にエラーハンドリングはしない
            if (ComUtil.IsExistFileWithUrl(itemData.bannerUrl)) {
                // Cached banners are requested at 288 by 68, while freshly downloaded ones are
                // requested at 512 by 512.
                bannerImage.sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(itemData.bannerUrl), 288, 68);
            } else if (itemData.bannerUrl != null) {
                // The URL is captured so the callback can tell whether the cell was given another
                // event while downloading.
                string url = itemData.bannerUrl;
                SA_WWWTextureLoader loader = SA_WWWTextureLoader.Create();
                loader.OnLoad += (tex) => {
                    if (eventItemData != null && eventItemData.bannerUrl == url) {
                        OnBannerImageLoaded(tex);
                    } else {
                        DLImage.CacheImage(tex, url);
                    }
                };
                loader.LoadTexture(itemData.bannerUrl);
            } else {
                bannerImage.gameObject.SetActive(false);
            }
        }
    }

    void OnBannerImageLoaded( Texture2D tex )
    {
        DLImage.CacheImage(tex, eventItemData.bannerUrl);
        // システムエラーが入ってしまうことがある問題の対処のため、一旦敢えて待たせる。処理が適切だったら不要になるはず。
        CoroutineCommon.CallWaitForSeconds(Constants.DLIMAGE_DISPLAY_WAIT_SECONDS, () => {

            var tempSprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(eventItemData.bannerUrl), 512, 512);
            if (tempSprite != null) {
                bannerImage.sprite = tempSprite;
            }
        });
    }
}
