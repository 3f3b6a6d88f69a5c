/*
 * Confirms using a gift code. Show opens the prefab under a fixed title, and UpdateContent hides
 * the sub-text group when the options carry the RECEIPT tab. The open transition then starts one
 * frame later.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;
public class ModalConfirmGiftCodeOptions : ModalBaseOptions
{
	public GiftList.ListTabNum type;
}


public class ModalConfirmGiftCode : ModalBase
{
	[SerializeField] GameObject subTextGroup;

	// --------

	public static ModalConfirmGiftCode Show(ModalConfirmGiftCodeOptions options = null)
    {
        ModalBase base_modal_view = ModalBase.Show("ModalConfirmGiftCode", "ギフトコードを利用", null, options);
        var modal_view = (ModalConfirmGiftCode)base_modal_view;
        modal_view.UpdateContent(options);
        
        CoroutineCommon.CallWaitForOneFrame(() =>
            {
                modal_view.OpenTransition();
            });
        
        return modal_view;
    }
	
	public void UpdateContent(ModalConfirmGiftCodeOptions options = null)
	{
		if (options != null) {
			// Other tabs and null options leave the group as the prefab sets it.
			if (options.type == GiftList.ListTabNum.RECEIPT) {
				subTextGroup.SetActive(false);
			}
		}
	}
}
