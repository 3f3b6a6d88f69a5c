/*
 * Sends the gacha find-active message with a stored type string and tutorial flag, followed by the
 * master update check message, in one batch.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class GachaFindActiveProcedures : BatchProcedures
{
	private string type;
	private bool without_tutorial;

	public GachaFindActiveProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// _without_tutorial defaults to false, so a caller passing only a type sends false. If Add is
	/// never called, type stays null and the flag false.
	/// </summary>
	public BatchProcedures Add (string _type, bool _without_tutorial = false)
	{
		type = _type;
		without_tutorial = _without_tutorial;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftGachaFindActive_DataTransfer), type, without_tutorial)
				.AddMessage(typeof(DorrotoGiftMasterUpdateCheck_DataTransfer))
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
