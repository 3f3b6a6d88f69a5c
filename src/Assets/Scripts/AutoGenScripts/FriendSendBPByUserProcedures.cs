/*
 * Sends the friend send-BP message for one stored user id, then the find-BP-friend message, as a
 * single batch.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class FriendSendBPByUserProcedures : BatchProcedures
{
	private int user_id;

	public FriendSendBPByUserProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// Stores the target id for Load; without this call the message is built with 0. Returns this
	/// for chaining.
	/// </summary>
	public BatchProcedures Add (int _user_id)
	{
		user_id = _user_id;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftFriendSendBP_DataTransfer), user_id)
				.AddMessage(typeof(DorrotoGiftFriendFindBPFriend_DataTransfer))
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
