/*
 * Sends the friend destroy message for one stored user id, then the friend find-by-user message,
 * in a single batch.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class RemoveFriendProcedures : BatchProcedures
{
	private int user_id;

	public RemoveFriendProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// Named AddUserId rather than Add; stores the id for Load, which otherwise sends 0.
	/// </summary>
	public BatchProcedures AddUserId (int _user_id)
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
				.AddMessage(typeof(DorrotoGiftFriendDestroy_DataTransfer), user_id)
				.AddMessage(typeof(DorrotoGiftFriendFindByUser_DataTransfer))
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
