using Dorroto.PriveFenClient.Sdk.Model;

/// <summary>
/// Sends the App Store purchase message with a stored receipt and list time, then a user lookup and
/// the user data badge message, all in one batch.
/// </summary>
public class ProductPurchaseAtAppStoreProcedures : BatchProcedures
{
	private string receipt;
	private long list_time_at;

	public ProductPurchaseAtAppStoreProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// Both values are forwarded unchanged, receipt first and then the long list_time_at. If Add is
	/// never called, receipt is null and list_time_at 0.
	/// </summary>
	public BatchProcedures Add (string _receipt, long _list_time_at)
	{
		receipt = _receipt;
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
				.AddMessage(typeof(DorrotoGiftProductPurchaseAtAppStore_DataTransfer), receipt, list_time_at)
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
