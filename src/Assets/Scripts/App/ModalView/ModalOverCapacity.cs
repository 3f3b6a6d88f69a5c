/*
 * Shows a modal telling the player that the character or sphere slots are full, with an extend
 * button and a sell button. Each static Show method builds the modal through ModalBase.Show with
 * its own title and message, then calls UpdateContent to set the button labels and store the
 * caller's delegates, and starts the open transition one frame later. The two click handlers share
 * one pattern: play the close sound, then either pass the stored delegate to CloseTransition when
 * useAutoClose is set, or call it directly.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ModalOverCapacityOptions : ModalBaseOptions
{
    /// <summary>
    /// Copied into the modal by UpdateContent only when non-null.
    /// </summary>
    public Action extendButtonDelegate;
    public Action sellButtonDelegate;
}

public class ModalOverCapacity : ModalBase
{
    // ----------------------------------------------
    // serialized variables

    [SerializeField]
    private Button extendButton;

    [SerializeField]
    private Button sellButton;

    // ----------------------------------------------
    // private variables

    private Action extendButtonDelegate;
    /// <summary>
    /// A delegate missing from the options does not overwrite these, so a field stays null on a new
    /// instance unless the options supply it.
    /// </summary>
    private Action sellButtonDelegate;


    // ----------------------------------------------
    // public methods

    public enum OverCapacityType
    {
        CHARA,
        ITEM
    }

    public enum OverPawnType
    {
        QUEST,
        GACHA
    }

    /// <summary>
    /// Show chara pawn over capacity.
    /// </summary>
    /// <param name="options">Options.</param>
    public static ModalOverCapacity ShowPawnOverCapacity(OverPawnType type, ModalOverCapacityOptions options = null)
    {
        // Any type without a case leaves this empty, so the message keeps only its fixed text
        // around a blank line.
        string pawnText = string.Empty;
        switch (type)
        {
            case OverPawnType.QUEST:
                pawnText = "クエストを開始できません。";
                break;
            case OverPawnType.GACHA:
                pawnText = "ガチャを引くことができません。";
                break;
            default:
                break;
        }

        // The explicit cast throws if the instantiated modal is not a ModalOverCapacity.
        var modalView = (ModalOverCapacity)ModalBase.Show(
                            "ModalOverCapacity",
                            "キャラクター枠不足",
                            "キャラクター枠に空きがないため\n" + pawnText + "\n\nキャラクター枠の空きを確保してください。",
                            options);

        // Runs before the deferred OpenTransition, so the labels and delegates are set before the
        // modal appears.
        modalView.UpdateContent(OverCapacityType.CHARA, options);

        // Delegate method call after processing delayed by one frame to load of self image.
        CoroutineCommon.CallWaitForOneFrame(() => {
            modalView.OpenTransition();
        });

        return modalView;
    }


    /// <summary>
    /// Show item over capacity.
    /// </summary>
    /// <param name="options">Options.</param>
    public static ModalOverCapacity ShowItemOverCapacity(ModalOverCapacityOptions options = null)
    {
        var modalView = (ModalOverCapacity)ModalBase.Show(
                            "ModalOverCapacity",
                            " スフィア枠不足",
                            "スフィア枠に空きがないため\nクエストを開始できません。\n\nスフィア枠の空きを確保してください。",
                            options);

        modalView.UpdateContent(OverCapacityType.ITEM, options);

        // Delegate method call after processing delayed by one frame to load of self image.
        CoroutineCommon.CallWaitForOneFrame(() => {
            modalView.OpenTransition();
        });

        return modalView;
    }


    /// <summary>
    /// Fills the labels through the child named "Text" under each button; a button without that
    /// child makes this throw. A type other than CHARA or ITEM keeps the labels from the prefab.
    /// Null options leave both delegates as they were.
    /// </summary>
    public void UpdateContent(OverCapacityType type, ModalOverCapacityOptions options = null)
    {
        var extendButtonText = this.extendButton.transform.FindChild("Text").gameObject.GetComponent<Text>();
        var sellButtonText = this.sellButton.transform.FindChild("Text").gameObject.GetComponent<Text>();

        if (type == OverCapacityType.CHARA)
        {
            extendButtonText.text = "キャラクター枠を拡張";
            sellButtonText.text = "キャラクター強化 / 売却";
        }
        else if (type == OverCapacityType.ITEM)
        {
            extendButtonText.text = "スフィア枠を拡張";
            sellButtonText.text = "スフィアを売却";
        }

        if (options != null)
        {
            if (options.extendButtonDelegate != null)
            {
                this.extendButtonDelegate = options.extendButtonDelegate;
            }
            if (options.sellButtonDelegate != null)
            {
                this.sellButtonDelegate = options.sellButtonDelegate;
            }
        }
    }


    /// <summary>
    /// With useAutoClose, the delegate goes to CloseTransition instead of being called here.
    /// Otherwise it is called directly, if set, and no close transition starts.
    /// </summary>
    public void OnClickExtendButton()
    {
        SoundManager.PlaySE(SeNum.UI_POPUP_CLOSE);
        if (this.useAutoClose)
        {
            this.CloseTransition(this.extendButtonDelegate);
        }
        else
        {
            if (this.extendButtonDelegate != null)
            {
                this.extendButtonDelegate();
            }
        }
    }


    /// <summary>
    /// Same flow as OnClickExtendButton, using the sell delegate.
    /// </summary>
    public void OnClickSellButton()
    {
        SoundManager.PlaySE(SeNum.UI_POPUP_CLOSE);
        if (this.useAutoClose)
        {
            this.CloseTransition(this.sellButtonDelegate);
        }
        else
        {
            if (this.sellButtonDelegate != null)
            {
                this.sellButtonDelegate();
            }
        }
    }
}
