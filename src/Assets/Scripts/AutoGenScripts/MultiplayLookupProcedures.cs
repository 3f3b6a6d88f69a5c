/*
 * Sends the multiplay lookup message followed by the master update check message in one batch.
 * Neither message is given arguments, and failures stop the indicator and rethrow.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class MultiplayLookupProcedures : BatchProcedures
{
	private string type;
	private int without_tutorial;

	public MultiplayLookupProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftMultiplayLookup_DataTransfer))
				.AddMessage(typeof(DorrotoGiftMasterUpdateCheck_DataTransfer))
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
