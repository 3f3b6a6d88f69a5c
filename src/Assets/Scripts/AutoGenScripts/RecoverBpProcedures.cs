/*
 * Sends the user data recover-BP message and then a user lookup as one batch, without parameters,
 * storing the returned list in messageList.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class RecoverBpProcedures : BatchProcedures
{
	public RecoverBpProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserDataRecoverBp_DataTransfer))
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
