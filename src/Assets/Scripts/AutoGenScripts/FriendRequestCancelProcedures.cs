/*
 * Queues the friend request cancel message for a stored from/to pair and then the
 * find-by-request-list message, sending them together and keeping the returned list in
 * messageList.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class FriendRequestCancelProcedures : BatchProcedures
{
	private int user_id_from;
	private int user_id_to;

	public FriendRequestCancelProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// Call this before Load reads the pair, otherwise both ids are still 0. Returns this typed as
	/// BatchProcedures for chaining.
	/// </summary>
	public BatchProcedures Add (int _user_id_from, int _user_id_to)
	{
		user_id_from = _user_id_from;
		user_id_to = _user_id_to;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftFriendRequestCancel_DataTransfer), user_id_from, user_id_to)
				.AddMessage(typeof(DorrotoGiftFriendRequestFindByRequestList_DataTransfer))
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
