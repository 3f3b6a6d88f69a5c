using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A timeLimitTime of 0 or less hides the time-limit row. A null bannerUrl with no cached file
/// hides the banner. itemType must be a key of LimitedShopUnitResDictonary, or the price lookup
/// throws.
/// </summary>
public class ModalLimitedShopOptions : ModalBaseOptions
{
    public string bannerUrl;
    public long timeLimitTime;
    public int itemPrice;
    public Constants.LimitedShopTypeNum itemType;
}

public class ModalLimitedShop : ModalBase
{
    // ----------------------------------------------
    // serialized variables

    [SerializeField]
    private Image bannerEventsImage;

    [SerializeField]
    private GameObject timeLimitObject;

    [SerializeField]
    private Text timeLimitText;

    [SerializeField]
    private Text itemPriceText;


    // ----------------------------------------------
    // private variables

    private string bannerUrl;

    // ----------------------------------------------
    // public methods

    public static ModalLimitedShop Show(ModalLimitedShopOptions options = null)
    {
        var modalView = ModalBase.Show("ModalLimitedShop", "期間限定オープン中！", null, options);

        ((ModalLimitedShop)modalView).UpdateContent(options);
        // Delegate method call after processing delayed by one frame to load of self image.
        CoroutineCommon.CallWaitForOneFrame(() => {
            ((ModalLimitedShop)modalView).OpenTransition();
        });

        return (ModalLimitedShop)modalView;
    }


    /// <summary>
    /// A cached banner is used immediately. Otherwise it is downloaded and the sprite is set later,
    /// after DLIMAGE_DISPLAY_WAIT_SECONDS. Null options change nothing.
    /// </summary>
    public void UpdateContent(ModalLimitedShopOptions options = null)
    {
        if (options != null)
        {
            // display banner image
            if (ComUtil.IsExistFileWithUrl(options.bannerUrl))
            {
                // Load from cache on internal.
                this.bannerEventsImage.sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(options.bannerUrl), 576, 136);
            }
            else if (options.bannerUrl != null)
            {
                // Download image.
                this.bannerUrl = options.bannerUrl;
                // The URL is stored before the load starts because OnBannerImageLoaded reads this
                // field rather than taking the URL as an argument.
                SA_WWWTextureLoader textureLoader = SA_WWWTextureLoader.Create();
                textureLoader.OnLoad += this.OnBannerImageLoaded;
                textureLoader.LoadTexture(options.bannerUrl);
            }
            else
            {
                // hide banner image
                this.bannerEventsImage.gameObject.SetActive(false);
            }

            // display timelimit
            this.timeLimitObject.SetActive((options.timeLimitTime > 0));
            // Shows the remaining days, hours and minutes from now until timeLimitTime.
            if (options.timeLimitTime > 0)
            {
                this.timeLimitText.text = String.Format("終了まで{0}", TextUtil.TextRed(TimeUtil.SecondsValueAfterDHMStringFromNow(options.timeLimitTime)));
            }

            // display item name and price
            this.itemPriceText.text = String.Format("価格：{0}{1}", options.itemPrice, Constants.LimitedShopUnitResDictonary[options.itemType]);
        }
    }


    // ----------------------------------------------
    // callback methods

    private void OnBannerImageLoaded(Texture2D Image)
    {
        // Cache Dlimage object to internal.
        DLImage.CacheImage(Image, this.bannerUrl);

        // Waiting for image use to be resolved. 
        CoroutineCommon.CallWaitForSeconds(Constants.DLIMAGE_DISPLAY_WAIT_SECONDS, () => {

            // Get the framework for create sprite.
            var sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(this.bannerUrl), 512, 512);

            // Wait for CreateSprite().
            if (sprite != null)
            {
                // set sprite
                this.bannerEventsImage.sprite = sprite;
            }
        });
    }
}
