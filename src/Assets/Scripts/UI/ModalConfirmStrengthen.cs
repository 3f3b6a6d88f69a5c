/*
 * Warns before strengthening when a chara of rarity 3 or higher is among the materials. The body,
 * coloured by inline markup, is fixed, so the options class adds no fields and UpdateContent does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModalConfirmStrengthenOptions : ModalBaseOptions
{
}


public class ModalConfirmStrengthen : ModalBase
{
	public static ModalConfirmStrengthen Show(ModalConfirmStrengthenOptions options = null)
	{
		ModalBase base_modal_view = ModalBase.Show("ModalConfirmStrengthen",
			"進化確認", "<color=#ffcc00>★3以上のキャラクター</color>が、\n素材に選択されています。\n本当に強化してよろしいですか？", options);
		
		var modal_view = (ModalConfirmStrengthen)base_modal_view;
		modal_view.UpdateContent(options);
		
		CoroutineCommon.CallWaitForOneFrame(() =>
		{
			modal_view.OpenTransition();
		});
		
		return modal_view;
	}

	public void UpdateContent(ModalConfirmStrengthenOptions options = null)
	{
	}
}
