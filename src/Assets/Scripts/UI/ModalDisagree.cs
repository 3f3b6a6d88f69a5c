/*
 * Opens a prefab with no title or body from code and no content step, then starts its open
 * transition one frame later.
 */
using UnityEngine;

public class ModalDisagree : ModalBase
{
    public static ModalDisagree Show(ModalBaseOptions options = null)
    {
        ModalBase base_modal_view = ModalBase.Show("ModalDisagree", null, null, options);
        CoroutineCommon.CallWaitForOneFrame(() =>
            {
                ((ModalDisagree)base_modal_view).OpenTransition();
            });

        return (ModalDisagree)base_modal_view;
    }
}
