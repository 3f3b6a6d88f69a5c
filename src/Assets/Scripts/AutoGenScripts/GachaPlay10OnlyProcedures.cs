/*
 * Sends a batch holding only the ten-play gacha message for one stored gacha id.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class GachaPlay10OnlyProcedures : BatchProcedures
{
	private int gacha_id;

	public GachaPlay10OnlyProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	public BatchProcedures Add (int _gacha_id, bool _without_tutorial = false)
	{
		gacha_id = _gacha_id;
		return this;
	}

	protected override void Load()
	{
		try
		{
			// Just one message is queued, so unlike GachaPlay10Procedures no find-active, pawn or
			// user lookup follows the play.
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftGachaPlay10_DataTransfer), gacha_id)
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
