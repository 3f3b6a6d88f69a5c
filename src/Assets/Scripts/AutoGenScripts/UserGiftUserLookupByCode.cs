/*
 * Sends the user lookup-by-code message with a stored code, then a plain user lookup, in one batch
 * kept in messageList.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class UserGiftUserLookupByCode : BatchProcedures
{
	private string code;

	public UserGiftUserLookupByCode(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// Stores the code passed to the lookup-by-code message; if Add is never called, code is null.
	/// </summary>
	public BatchProcedures Add (string _code)
	{
		code = _code;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserLookupByCode_DataTransfer), code)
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
