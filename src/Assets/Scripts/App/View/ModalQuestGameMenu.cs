/*
 * In-quest menu that shows battle progress, the gold and item counts, and BGM and SE volume
 * sliders bound to SoundManager. Show passes the caller's title to ModalBase.Show, fills the
 * content through UpdateContent and opens one frame later. The slider handlers write each value
 * straight back to the shared volume settings.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ModalQuestGameMenuOptions : ModalBaseOptions
{
    public string battleTitle;
    public int battleCount;
    public int battleMax;
    public int goldCount;
    public int itemCount;
}

public class ModalQuestGameMenu : ModalBase
{
    [SerializeField]
    private Text battleCountText;
    [SerializeField]
    private Text goldCountText;
    [SerializeField]
    private Text itemCountText;
    [SerializeField]
    private Slider bgmSlider;
    [SerializeField]
    private Slider seSlider;

    public static ModalQuestGameMenu Show(string titleText, ModalQuestGameMenuOptions options = null)
    {
        var modalView = (ModalQuestGameMenu)ModalBase.Show("ModalQuestGameMenu", titleText, null, options);

        modalView.UpdateContent(options);
        // Delegate method call after processing delayed by one frame to load of self image.
        CoroutineCommon.CallWaitForOneFrame(() => {
            modalView.OpenTransition();
        });

        return modalView;
    }


    public void UpdateContent(ModalQuestGameMenuOptions options = null)
    {
        if (options != null)
        {
            // The sliders start at the current volumes only when options are given; with null
            // options they keep the prefab values.
            this.bgmSlider.value = SoundManager.Instance.Volume.bgmVolume;
            this.seSlider.value = SoundManager.Instance.Volume.seVolume;
            // For example, battleCount 2 and battleMax 5 show "2 / 5".
            this.battleCountText.text = String.Format("{0} / {1}", options.battleCount, options.battleMax);
            this.goldCountText.text = options.goldCount.ToString();
            this.itemCountText.text = options.itemCount.ToString();
        }
    }

    /// <summary>
    /// The slider value is stored unchanged, so the volume range is whatever range the slider is
    /// set to.
    /// </summary>
    public void OnBGMSlide(float value)
    {
        SoundManager.Instance.Volume.bgmVolume = value;
    }

    public void OnSESlide(float value)
    {
        SoundManager.Instance.Volume.seVolume = value;
    }
}
