/*
 * Sends the user data recover-stamina message followed by a user lookup in one batch, with no
 * parameters; a failure stops the indicator and rethrows.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class RecoverStaminaProcedures : BatchProcedures
{
	public RecoverStaminaProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserDataRecoverStamina_DataTransfer))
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
