/*
 * Loads the character page in one batch: a campaign validity check, all teams, the user's pawns
 * and spheres, and the pawn book.
 */
using UnityEngine;

/// <summary>
/// キャラページ読み込み時の処理.
/// </summary>
public class LoadCharaProcedures : BatchProcedures
{
	public LoadCharaProcedures(RequestIndicator baseBehaviour) : base(baseBehaviour)
	{
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserPawnSyncIsValidCampaign_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserTeamGetAll_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserPawnFindByUser_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserSphereFindByUser_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserPawnBookGet_DataTransfer))
				.SendBatch()
				.GetList();
		}
		catch (System.Exception exp)
		{
			// StopWithIndicator runs before rethrowing, so the failure still reaches the caller.
			StopWithIndicator();
			throw exp;
		}
	}
}
