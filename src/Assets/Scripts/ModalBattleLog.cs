/*
 * Opens the battle log modal through ModalBase, finds its table view, and keeps scrolling locked
 * until the opening transition completes.
 */
using UnityEngine;

public class ModalBattleLog : ModalBase
{
	private BattleLogTableViewController tableView;

	public ModalBattleLog ()
	{
	}

	public static ModalBattleLog Show (ModalBaseOptions options = null)
	{
		var modalView = (ModalBattleLog)ModalBase.Show ("ModalBattleLog", "バトルログ", null, options);
		modalView.UpdateContent (options);
		return modalView;
	}

	public void UpdateContent (ModalBaseOptions options = null)
	{
		tableView = GameObjectHelper.FindDeep (this.transform, "TableView", false).gameObject.GetComponent<BattleLogTableViewController> ();
		tableView.LockScroll (1);

		// The transition starts one frame later, and scrolling is unlocked only in its completion
		// callback.
		CoroutineCommon.CallWaitForOneFrame (() => this.OpenTransition (() => tableView.UnlockScroll ()));
	}
	
}
