/*
 * Sends the same three messages that follow the play in GachaPlay1Procedures and
 * GachaPlay10Procedures, find-active for "all", user pawns and user lookup, with no play message.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class GachaPlayAfterProcedures : BatchProcedures
{
	private bool without_tutorial;

	public GachaPlayAfterProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// Called with no argument, the flag stays false, which is also the field's default when Add is
	/// never called.
	/// </summary>
	public BatchProcedures Add (bool _without_tutorial = false)
	{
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
				.AddMessage(typeof(DorrotoGiftGachaFindActive_DataTransfer), "all", without_tutorial)
				.AddMessage(typeof(DorrotoGiftUserPawnFindByUser_DataTransfer))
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
