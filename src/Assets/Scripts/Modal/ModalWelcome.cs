/*
 * Shows the welcome modal with a fixed title and starts its opening transition one frame after
 * creation, returning the modal cast to ModalWelcome.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModalWelcome : ModalBase
{
    public ModalWelcome()
    {
    }

    public static ModalWelcome Show(ModalBaseOptions options = null)
    {
        ModalBase modalView = ModalBase.Show("ModalWelcome", "ようこそ！ギフトプラネットへ！", null, options);

        // CorotineCommomのCallメソッド内に、InitのanimatorSetStateを入れる。書き換えず、アニメーションが再生するための対策
        CoroutineCommon.CallWaitForOneFrame(delegate
        {
            ((ModalWelcome)modalView).OpenTransition(null);
        });
        return (ModalWelcome)modalView;
    }

}
