/*
 * Accepts the presents in the stored list in one batch, followed by a fresh present list and a
 * user lookup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// プレゼント受け取り処理.
/// </summary>
public class AcceptPresentProcedures : BatchProcedures
{
	private List<int> acceptPresentList;

	public AcceptPresentProcedures(RequestIndicator baseBehaviour) : base(baseBehaviour)
	{
	}

	public BatchProcedures AddAcceptPresentList(List<int> _acceptPresentList)
	{
		// Returns this, typed as BatchProcedures, for chaining; Load reads the list later, so set
		// it first or null is sent.
		acceptPresentList = _acceptPresentList;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserPresentAccept_DataTransfer), acceptPresentList)
				.AddMessage(typeof(DorrotoGiftUserPresentFindByUserEx_DataTransfer))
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
