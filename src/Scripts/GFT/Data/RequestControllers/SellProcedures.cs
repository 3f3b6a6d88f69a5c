/*
 * Sells the pawns in the stored ID list, then refetches the pawn list and the user within the same
 * batch.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// キャラ売却処理.
/// </summary>
public class SellProcedures : BatchProcedures
{
	private List<int> materialPawnIdList;

	public SellProcedures(RequestIndicator baseBehaviour) : base(baseBehaviour)
	{
	}

	public BatchProcedures AddPawnIdList(List<int> _materialPawnIdList)
	{
		// Stored as given and read when Load runs; if never set, the sell message gets null.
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
				.AddMessage(typeof(DorrotoGiftUserPawnSell_DataTransfer), materialPawnIdList)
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
