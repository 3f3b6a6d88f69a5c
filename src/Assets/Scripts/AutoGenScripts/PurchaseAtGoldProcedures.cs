/*
 * Sends the gold purchase message with a stored code and list time, then a user lookup and the
 * user data badge message, as one batch.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class PurchaseAtGoldProcedures : BatchProcedures
{
	private string code;
	private long list_time_at;

	public PurchaseAtGoldProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// Stores code and the long list_time_at for Load, which passes them in that order. Returns
	/// this for chaining.
	/// </summary>
	public BatchProcedures Add (string _code, long _list_time_at)
	{
		code = _code;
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
				.AddMessage(typeof(DorrotoGiftProductPurchaseAtGold_DataTransfer), code, list_time_at)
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
