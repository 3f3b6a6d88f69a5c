/*
 * Evolves the pawn selected in DataManager.Select_Pawn using the stored material IDs, then
 * refetches the pawn list and the user in the same batch.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 進化処理.
/// </summary>
public class EvolutionProcedures : BatchProcedures
{
	private List<int> materialPawnIdList;

	public EvolutionProcedures(RequestIndicator baseBehaviour) : base(baseBehaviour)
	{
	}

	public BatchProcedures AddPawnIdList(List<int> _materialPawnIdList)
	{
		materialPawnIdList = _materialPawnIdList;
		return this;
	}

	protected override void Load()
	{
		try
		{
			// The selected pawn's id is read with .Value inside the try, so an id without a value
			// throws here and still reaches StopWithIndicator before rethrowing.
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserPawnSyncEvolve_DataTransfer), DataManager.Select_Pawn.UserPawn.id.Value, materialPawnIdList)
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
