/*
 * Sends one batch that accepts mission rewards for the stored ID list, then queues a refetch of
 * the user's mission activity and a user lookup behind it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ミッション報酬受取処理.
/// </summary>
/// <remarks>配列で渡してるミッションID分処理</remarks>
public class AcceptMissionRewardProcedures : BatchProcedures
{
	private List<int> acceptIdList;

	public AcceptMissionRewardProcedures(RequestIndicator baseBehaviour) : base(baseBehaviour)
	{
	}

	public BatchProcedures AddAcceptIdList(List<int> _acceptIdList)
	{
		// The list is kept as given and read only when Load builds the batch; without this call
		// Load sends null.
		acceptIdList = _acceptIdList;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftMissionActivityAccept_DataTransfer), acceptIdList)
				.AddMessage(typeof(DorrotoGiftMissionActivityFindByUser_DataTransfer))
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
