/*
 * Assigns two sphere IDs to the pawn selected in DataManager.Select_Pawn and refetches the pawn
 * list in one batch.
 */
using UnityEngine;

/// <summary>
/// 精霊セット時の処理.
/// </summary>
public class SetSphereProcedures : BatchProcedures
{
	private int sphere1;
	private int sphere2;

	public SetSphereProcedures(RequestIndicator baseBehaviour) : base(baseBehaviour)
	{
	}

	public BatchProcedures AddSphere(int _sphere1, int _sphere2)
	{
		// Both values stay 0 if AddSphere isn't called before Load.
		sphere1 = _sphere1;
		sphere2 = _sphere2;
		return this;
	}


	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserPawnEditSphere_DataTransfer), DataManager.Select_Pawn.UserPawn.id.Value, sphere1, sphere2)
				.AddMessage(typeof(DorrotoGiftUserPawnFindByUser_DataTransfer))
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
