/*
 * Shows the multiplayer-result tutorial modal only while a PlayerPrefs flag is unset, setting and
 * saving that flag first. The opening transition starts one frame after the modal is created. When
 * the flag is already set, nothing is shown and null is returned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModalTutorialMultiPlayResult : ModalBase
{
    private const string TUTORIAL_KEY = "modal_multi_play_result_tutorial";
    public ModalTutorialMultiPlayResult()
    {
    }

    public static ModalTutorialMultiPlayResult Show(ModalBaseOptions options = null)
    {
        ModalBase modalView = null;
        int num =  PlayerPrefs.GetInt("modal_multi_play_result_tutorial", 0);
        if (num > 0)
        {
        }
        else
        {
            // The flag is saved before the modal is created, so any later call skips the modal
            // even if this one is interrupted.
            PlayerPrefs.SetInt("modal_multi_play_result_tutorial", 1);
            PlayerPrefs.Save();
            modalView = ModalBase.Show("ModalTutorialMultiPlayResult", null, null, options);
            // CorotineCommomのCallメソッド内に、InitのanimatorSetStateを入れる。書き換えず、アニメーションが再生するための対策
            CoroutineCommon.CallWaitForOneFrame(delegate
            {
                ((ModalTutorialMultiPlayResult)modalView).OpenTransition(null);
            });
        }
        // Callers must handle null here, because modalView stays null when the tutorial was
        // already seen.
        return modalView as ModalTutorialMultiPlayResult;
    }
}
