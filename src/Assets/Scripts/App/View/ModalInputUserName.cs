using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Callers read UserName while the modal still exists; the Text is destroyed with the modal.
/// </summary>
public class ModalInputUserName : ModalBase
{
    // ----------------------------------------------
    // serialized variables

    [SerializeField]
    private Text userNameText;

    // ----------------------------------------------
    // accessor

    public string UserName
    {
        // Returns the Text content as displayed, which may be empty or untrimmed.
        get
        {
            return this.userNameText.text;
        }
    }

    // ----------------------------------------------
    // public methods

    public static ModalInputUserName Show(ModalBaseOptions options = null)
    {
        var modalView = (ModalInputUserName)ModalBase.Show("ModalInputUserName", "ユーザー名登録", null, options);

        // Delegate method call after processing delayed by one frame to load of self image.
        CoroutineCommon.CallWaitForOneFrame(() => {
            modalView.OpenTransition();
        });

        return modalView;
    }
}
