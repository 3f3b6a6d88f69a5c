/*
 * Sends the user extension run message for one stored extension id and then a user lookup in a
 * single batch, storing the built list in messageList.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class ExpandLimitProcedures : BatchProcedures
{
	private int extension_id;

	public ExpandLimitProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// Stores the id that Load passes on; if Load runs before this call, extension_id is still its
	/// default 0. Returns this so calls can chain.
	/// </summary>
	public BatchProcedures Add (int _extension_id)
	{
		extension_id = _extension_id;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserExtensionRun_DataTransfer), extension_id)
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
