/*
 * Loads the quest page in one batch: quests with play status, pawns, spheres, the user and a
 * master update check.
 */
using UnityEngine;

/// <summary>
/// クエストページ読み込み時の処理.
/// </summary>
public class LoadQuestProcedures : BatchProcedures
{
	public LoadQuestProcedures(RequestIndicator baseBehaviour) : base(baseBehaviour)
	{
	}

	protected override void Load()
	{
		try
		{
			// Takes no input; a failure calls StopWithIndicator and is rethrown.
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftPlayQuestFindAllQuestWithPlayStatus_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserPawnFindByUser_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserSphereFindByUser_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserLookup_DataTransfer))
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
