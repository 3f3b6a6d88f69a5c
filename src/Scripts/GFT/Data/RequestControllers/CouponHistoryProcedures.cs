/*
 * Fetches three coupon history lists, added, sent and used, in a single batch that needs no input.
 */
using UnityEngine;

/// <summary>
/// クーポン履歴読み込み時の処理.
/// </summary>
public class CouponHistoryProcedures : BatchProcedures
{
	public CouponHistoryProcedures(RequestIndicator baseBehaviour) : base(baseBehaviour)
	{
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserGiftCouponHistoryListUpAdded_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserGiftCouponHistoryListUpSent_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserGiftCouponHistoryListUpUsed_DataTransfer))
				.SendBatch()
				.GetList();
		}
		catch (System.Exception exp)
		{
			// Any failure while building or sending the batch calls StopWithIndicator and is then
			// rethrown to the caller.
			StopWithIndicator();
			throw exp;
		}
	}
}
