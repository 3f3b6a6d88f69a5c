/*
 * Shows a modal for entering a user code and a takeover code. The two accessors read the Text
 * components each time they are called, with no stored copy, so they return whatever the fields
 * show at the moment they are read.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModalInputTakeoverCode : ModalBase
{
    // ----------------------------------------------
    // serialized variables

    [SerializeField]
    private Text userCodeText;

    [SerializeField]
    private Text takeoverCodeText;

    // ----------------------------------------------
    // accessor

    public string UserCode
    {
        get
        {
            return this.userCodeText.text;
        }
    }

    public string TakeoverCode
    {
        get
        {
            return this.takeoverCodeText.text;
        }
    }

    // ----------------------------------------------
    // public methods

    public static ModalInputTakeoverCode Show(ModalBaseOptions options = null)
    {
        // The message is null; the open transition is deferred one frame, as in the other modals.
        var modalView = (ModalInputTakeoverCode)ModalBase.Show("ModalInputTakeoverCode", "引き継ぎコード入力", null, options);

        // Delegate method call after processing delayed by one frame to load of self image.
        CoroutineCommon.CallWaitForOneFrame(() => {
            modalView.OpenTransition();
        });

        return modalView;
    }
}
