/*
 * Refreshes the home screen with one batch of eleven requests covering the login bonus, missions,
 * quests, presents, multiplay, unread gifts, pawns, spheres, the user, badges and a master update
 * check.
 */
using UnityEngine;

/// <summary>
/// ホーム画面更新時の処理.
/// </summary>
public class HomeReLoadProcedures : BatchProcedures
{
	public HomeReLoadProcedures(RequestIndicator baseBehaviour) : base(baseBehaviour)
	{
	}

	protected override void Load()
	{
		try
		{
			// Messages are added in this order, with the user lookup after the pawn and sphere
			// fetches and the master update check last; a failure anywhere calls StopWithIndicator
			// and rethrows.
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserHistorySignInFireLoginBonus_DataTransfer))
				.AddMessage(typeof(DorrotoGiftMissionActivityFindByUser_DataTransfer))
				.AddMessage(typeof(DorrotoGiftPlayQuestFindAllQuestWithPlayStatus_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserPresentFindByUserEx_DataTransfer))
				.AddMessage(typeof(DorrotoGiftMultiplayLookup_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserGiftCountUnread_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserPawnFindByUser_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserSphereFindByUser_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserLookup_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserDataBadge_DataTransfer))
				.AddMessage(typeof(DorrotoGiftMasterUpdateCheck_DataTransfer))
				.SendBatch()
				.GetList();
		}
		catch (System.Exception exp)
		{
			StopWithIndicator();
			throw exp;
		}
	}
}
