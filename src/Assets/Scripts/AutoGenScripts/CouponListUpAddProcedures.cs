/*
 * Sends one batch holding the gift coupon list-up add message and then the list-up receive
 * message, and keeps the list the factory returns in messageList.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class CouponListUpAddProcedures : BatchProcedures
{
	public CouponListUpAddProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserGiftCouponListUpAdd_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserGiftCouponListUpReceive_DataTransfer))
				.SendBatch()
				.GetList();
		}
		catch (System.Exception e)
		{
			// StopWithIndicator runs before the exception is rethrown, so the caller still
			// receives the original failure.
			StopWithIndicator();
			throw e;
		}
	}
}
