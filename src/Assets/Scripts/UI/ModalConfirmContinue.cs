/*
 * Asks whether to continue a battle by spending crystals. Show builds a fixed body stating the
 * crystal cost, opens the prefab and fills the counters from the options. The open transition then
 * starts one frame later. The options class carries the counts to display.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;

public class ModalConfirmContinueOptions : ModalBaseOptions 
{
	public int battleCurrentCount;	// コンティニュー済み回数
	public int battleTotalCount;	// コンティニュー総数
	public int goldCount;			// コンティニューに必要なゴールド
	public int itemCount;			// コンティニューに必要なアイテム
	public int crystalCount;		// コンティニューに必要なクリスタル
}


public class ModalConfirmContinue : ModalBase 
{
	[SerializeField] private Text battleCountText;
	[SerializeField] private Text goldCountText;
	[SerializeField] private Text itemCountText;
	[SerializeField] private Text crystalCountText;
	
	
	// --------------------------------------------------
	// 初期化

	public static ModalConfirmContinue Show(string titleText, ModalConfirmContinueOptions options = null)
	{
		// Read only to build the body text below.
		const int COINY_CYSTAL_COUNT = 5;
		string bodyText = "コンティニューしますか？\n"
			+ "クリスタルを" + TextUtil.TextYellow(string.Format("{0}", COINY_CYSTAL_COUNT)) + "個消費すると" + "HP全快"
			+ "の状態で\n" + "全キャラクターを復活させる" + "ことができます。";
		ModalBase base_modal_view = ModalBase.Show("ModalConfirmContinue", titleText, bodyText, options);
		
		var modal_view = (ModalConfirmContinue)base_modal_view;
		modal_view.UpdateContent(options);
		
		CoroutineCommon.CallWaitForOneFrame(() =>
			{
				modal_view.OpenTransition();
			});
		
		return modal_view;
	}

	
	public void UpdateContent(ModalConfirmContinueOptions options = null)
	{
		// Null options leave all four texts as the prefab sets them.
		if (options != null) {
			// Written as current over total; for example, 1 continue used of 3 gives "1 / 3".
			battleCountText.text = string.Format("{0} / {1}", options.battleCurrentCount, options.battleTotalCount);
			goldCountText.text = options.goldCount.ToString();
			itemCountText.text = options.itemCount.ToString();
			crystalCountText.text = "所持クリスタル：" + TextUtil.TextYellow(string.Format("{0}個", options.crystalCount));
		}
	}

}
