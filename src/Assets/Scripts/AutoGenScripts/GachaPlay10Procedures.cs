/*
 * Sends the ten-play gacha message for one gacha id and, in the same batch, the find-active
 * message for "all", the user pawn lookup and the user lookup, in that order.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class GachaPlay10Procedures : BatchProcedures
{
	private int gacha_id;
	private bool without_tutorial;

	public GachaPlay10Procedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	public BatchProcedures Add (int _gacha_id, bool _without_tutorial = false)
	{
		gacha_id = _gacha_id;
		without_tutorial = _without_tutorial;
		return this;
	}

	protected override void Load()
	{
		try
		{
			// without_tutorial only reaches the find-active message; the play message gets the
			// gacha id alone.
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftGachaPlay10_DataTransfer), gacha_id)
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
