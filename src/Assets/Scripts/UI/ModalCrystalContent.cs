/*
 * Shows how many crystals are held as purchased and as free. Show opens the prefab under a fixed
 * title, and UpdateContent writes each count in yellow. The open transition then starts one frame
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModalCrystalContentOptions : ModalBaseOptions
{
	public int? purchaseNum;
	public int? freeNum;
}


public class ModalCrystalContent : ModalBase 
{
	[SerializeField] private Text purchaseNumText;
	[SerializeField] private Text freeNumText;
	
	// --------------------------------------------------
	// 初期化

	public static ModalCrystalContent Show(ModalCrystalContentOptions options = null)
	{
		ModalBase base_modal_view = ModalBase.Show("ModalCrystalContent", "クリスタル所持内容", 
			null, options);
		
		var modal_view = (ModalCrystalContent)base_modal_view;
		modal_view.UpdateContent(options);
		
		CoroutineCommon.CallWaitForOneFrame(() =>
			{
				modal_view.OpenTransition();
			});
		
		return modal_view;
	}
	
	
	public void UpdateContent(ModalCrystalContentOptions options = null)
	{
		// The two counts are checked separately, so a null count leaves its text as the prefab
		// sets it while the other count is still written.
		if (options != null) {
			
			if (options.purchaseNum != null) {
				purchaseNumText.text = TextUtil.TextYellow(options.purchaseNum);
			}
		}

		if (options != null) {
			
			if (options.freeNum != null) {
				freeNumText.text = TextUtil.TextYellow(options.freeNum);
			}
		}
	}
}
