/*
 * Battle menu modal. Show opens the "ModalBattleGameMenu" view via ModalBase.Show, fills it from
 * the options, and starts the open transition one frame later. The sliders write directly into
 * SoundManager's volume settings. The close button runs the caller's delegate after the close
 * transition when useAutoClose is set, or immediately when it is not.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ModalBattleGameMenuOptions : ModalBaseOptions
{
    /// <summary>
    /// Sets whether positiveButton is interactable.
    /// </summary>
    public bool enableResque = false;
    public string bossName;
    public int bossLevel;
    public Action closeButtonDelegate;
}

public class ModalBattleGameMenu : ModalBase
{
    #region Serialize
    [SerializeField]
    private Text bossNameText;
    [SerializeField]
    private Text bossLevelText;
    [SerializeField]
    private Slider bgmSlider;
    [SerializeField]
    private Slider seSlider;
    [SerializeField]
    private Button closeButton;
    #endregion Serialize

    private Action closeButtonDelegate;

    #region ButtonAction
    public static ModalBattleGameMenu Show(ModalBattleGameMenuOptions options = null)
    {
        // The casts assume the view created under this name carries a ModalBattleGameMenu
        // component.
        var modalView = ModalBase.Show("ModalBattleGameMenu", "ギフトキーパー討伐", null, options);
        ((ModalBattleGameMenu)modalView).UpdateContent(options);
        // Content is filled first and the open transition waits one frame.
        CoroutineCommon.CallWaitForOneFrame(() =>
        {
            ((ModalBattleGameMenu)modalView).OpenTransition();
        });
        return (ModalBattleGameMenu)modalView;
    }
    #endregion ButtonAction

    #region Modal
    /// <summary>
    /// With null options nothing is updated, including the slider positions.
    /// </summary>
    public void UpdateContent(ModalBattleGameMenuOptions options = null)
    {
        if (options != null)
        {
            bgmSlider.value = SoundManager.Instance.Volume.bgmVolume;
            seSlider.value = SoundManager.Instance.Volume.seVolume;

            if (options.closeButtonDelegate != null)
            {
                closeButtonDelegate = options.closeButtonDelegate;
                // Listeners are cleared so repeated calls do not stack handlers; the close handler
                // is replaced only when a delegate is given.
                closeButton.onClick.RemoveAllListeners();
                closeButton.onClick.AddListener(() =>
                {
                    OnClickCloseButton();
                });
            }

            if (options.bossName != null)
            {
                bossNameText.text = options.bossName;
            }
            // The level is written even when bossLevel is 0.
            bossLevelText.text = TextUtil.TextPink(options.bossLevel);

            ComUtil.ButtonInteractableWithText(positiveButton, options.enableResque);
        }
    }
    #endregion Modal

    #region Handler
	public void OnClickCloseButton()
    {
        if (useAutoClose)
        {
            CloseTransition (closeButtonDelegate);
        }
        else
        {
            if (closeButtonDelegate != null)
                closeButtonDelegate();
        }
	}

    /// <summary>
    /// Slider handlers apply the value at once, with no confirm step.
    /// </summary>
    public void OnBGMSlide(float value)
    {
        SoundManager.Instance.Volume.bgmVolume = value;
    }

    public void OnSESlide(float value)
    {
        SoundManager.Instance.Volume.seVolume = value;
    }
	#endregion Handler
}
