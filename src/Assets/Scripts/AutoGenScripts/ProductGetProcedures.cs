/*
 * Sends the product get message twice in one batch, first with "crystal" and then with "limited".
 * No parameters are held, so there is no Add method.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class ProductGetProcedures : BatchProcedures
{
	public ProductGetProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftProductGet_DataTransfer), "crystal")
				.AddMessage(typeof(DorrotoGiftProductGet_DataTransfer), "limited")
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
