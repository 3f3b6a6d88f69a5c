/*
 * Sends the friend send-coupon message for a stored user and user gift id, then a user lookup, in
 * one batch kept in messageList.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class FriendSendCouponProcedures : BatchProcedures
{
	private int user_id;
	private int user_gift_id;

	public FriendSendCouponProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// The two ids go to the send-coupon message as user_id then user_gift_id, matching the
	/// parameter order here.
	/// </summary>
	public BatchProcedures Add (int _user_id, int _user_gift_id)
	{
		user_id = _user_id;
		user_gift_id = _user_gift_id;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftFriendSendCoupon_DataTransfer), user_id, user_gift_id)
				.AddMessage(typeof(DorrotoGiftUserLookup_DataTransfer))
				.SendBatch()
				.GetList();
		}
		catch (System.Exception e)
		{
			StopWithIndicator();
			throw e;
		}
	}
}
