/*
 * Shows an event banner in a reused scroll cell. A cached file becomes a sprite at once; otherwise
 * the image is downloaded and cached, and after a fixed wait it is applied only if the cell still
 * holds the same item.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestBannerScrollViewCell : BannerScrollViewCell {

    /// <summary>
    /// Item currently bound to this cell; the delayed callback checks against it so that a late
    /// download does not overwrite a banner the cell has since been given.
    /// </summary>
    BannerItemData bannerImageData;

    /// <summary>
    /// 表示する要素の更新処理
    /// </summary>
    public override void UpdateContent(BannerItemData itemData)
    {
        // Null data or a null name leaves the cell's previous sprite in place.
        if (itemData != null && itemData.bannerImageName != null) {
            bannerImageData = itemData;
            // cacheされていたらDLImageを参照する
            // キャッシュ取得・画像取得は失敗しないと思うので特にエラーハンドリングはしない
            if (ComUtil.IsExistFileWithUrl(itemData.bannerImageName)) {
                banner.sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(itemData.bannerImageName), 576, 136);
            } else if (itemData.bannerImageName != null) {
                SA_WWWTextureLoader loader = SA_WWWTextureLoader.Create();
                loader.OnLoad += tex => OnBannerImageLoaded(tex, itemData);
                loader.LoadTexture(itemData.bannerImageName);
            } else {
                banner.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// イベントバナー画像読込時の処理
    /// </summary>
    /// <param name="tex"></param>
    void OnBannerImageLoaded(Texture2D tex, BannerItemData data)
    {
        DLImage.CacheImage(tex, data.bannerImageName);
        // システムエラーが入ってしまうことがある問題の対処のため、一旦敢えて待たせる。処理が適切だったら不要になるはず。
        CoroutineCommon.CallWaitForSeconds(Constants.DLIMAGE_DISPLAY_WAIT_SECONDS, () => {

            var tempSprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(data.bannerImageName), 512, 512);
            // This is a reference comparison: the lambda's data must be the exact object last
            // passed to UpdateContent.
            if (tempSprite != null && bannerImageData == data) {
                banner.sprite = tempSprite;
            }
        });
    }

}
