/*
 * Sends the Google Store purchase message with stored purchase JSON, signature and list time, then
 * a user lookup and the user data badge message, in one batch.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class ProductPurchaseAtGoogleStoreProcedures : BatchProcedures
{
	private string originalJson;
	private string signature;
	private long list_time_at;

	public ProductPurchaseAtGoogleStoreProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// The three values reach the purchase message in the order originalJson, signature,
	/// list_time_at; changing the order here changes which field each is sent as.
	/// </summary>
	public BatchProcedures Add (string _originalJson, string _signature, long _list_time_at)
	{
		originalJson = _originalJson;
		signature = _signature;
		list_time_at = _list_time_at;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftProductPurchaseAtGoogleStore_DataTransfer), originalJson, signature, list_time_at)
				.AddMessage(typeof(DorrotoGiftUserLookup_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserDataBadge_DataTransfer))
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
