/*
 * Sends the user pawn toggle-favorite message for one stored id, then the user pawn find-by-user
 * message, as one batch.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class UserPawnToggleFavoriteProcedures : BatchProcedures
{
	private int id;

	public UserPawnToggleFavoriteProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// Stores the id for Load; without this call the toggle message is sent with 0. Returns this
	/// for chaining.
	/// </summary>
	public BatchProcedures Add (int _id)
	{
		id = _id;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserPawnToggleFavorite_DataTransfer), id)
				.AddMessage(typeof(DorrotoGiftUserPawnFindByUser_DataTransfer))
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
