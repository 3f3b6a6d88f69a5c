/*
 * Sends the user gift read message for one stored gift id, then the unread gift count message, as
 * a single batch.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class UserGiftReadProcedures : BatchProcedures
{
	private int gift_id;

	public UserGiftReadProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	public BatchProcedures AddId(int gift_id)
	{
		// this is needed because the parameter has the field's name; without it the field would
		// stay 0.
		this.gift_id = gift_id;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserGiftRead_DataTransfer), gift_id)
				.AddMessage(typeof(DorrotoGiftUserGiftCountUnread_DataTransfer))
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
