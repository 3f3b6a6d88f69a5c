/*
 * Sends the information get message and then the information saw message for one stored
 * information id, as a single batch.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class InformationBannerProcedures : BatchProcedures
{
	private int information_id;

	public InformationBannerProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// Only the saw message uses this id; the get message is sent without arguments. Returns this
	/// for chaining.
	/// </summary>
	public BatchProcedures Add (int _information_id)
	{
		information_id = _information_id;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftInformationGet_DataTransfer))
				.AddMessage(typeof(DorrotoGiftInformationSaw_DataTransfer), information_id)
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
