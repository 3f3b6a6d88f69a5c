/*
 * Sends the user extension get message and then the user sphere find-by-user message in one batch,
 * with no parameters.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class SphereFindByUserProcedures : BatchProcedures
{
	public SphereFindByUserProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserExtensionGet_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserSphereFindByUser_DataTransfer))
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
