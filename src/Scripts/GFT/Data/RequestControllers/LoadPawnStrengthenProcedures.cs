/*
 * Strengthens the pawn selected in DataManager.Select_Pawn with the stored material IDs and
 * refetches pawns and the user in the same batch.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// キャラ強化時の処理.
/// </summary>
public class LoadPawnStrengthenProcedures : BatchProcedures
{
	private List<int> materialPawnIdList;

	public LoadPawnStrengthenProcedures(RequestIndicator baseBehaviour) : base(baseBehaviour)
	{
	}

	/// <summary>
	/// Returns LoadPawnStrengthenProcedures rather than BatchProcedures; the list is stored as
	/// given and read only when Load runs, so without this call null is sent.
	/// </summary>
	public LoadPawnStrengthenProcedures AddPawnIdList(List<int> _materialPawnIdList)
	{
		materialPawnIdList = _materialPawnIdList;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserPawnSyncStrengthen_DataTransfer), DataManager.Select_Pawn.UserPawn.id.Value, materialPawnIdList)
				.AddMessage(typeof(DorrotoGiftUserPawnFindByUser_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserLookup_DataTransfer))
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
