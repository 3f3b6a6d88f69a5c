/*
 * Sends the multiplay challenge message and then a user lookup as one batch, with no parameters,
 * keeping the returned list in messageList.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class MultiplayChallengeProcedures : BatchProcedures
{
	public MultiplayChallengeProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftMultiplayChallenge_DataTransfer))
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
