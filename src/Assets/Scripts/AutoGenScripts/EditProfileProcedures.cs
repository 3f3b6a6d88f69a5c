/*
 * Sends a user set message and then a user lookup message as one batch. No parameters are held
 * here, and a failure while building stops the indicator and rethrows.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class EditProfileProcedures : BatchProcedures
{
	public EditProfileProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserSet_DataTransfer))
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
