/*
 * Sends the quest play message with a stored difficulty string and quest id, followed by a user
 * lookup, in one batch.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class QuestPlayProcedures : BatchProcedures
{
	private string difficulty;
	private int quest_id;

	public QuestPlayProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// difficulty comes before quest_id both here and in the message arguments. Returns this for
	/// chaining.
	/// </summary>
	public BatchProcedures Add (string _difficulty, int _quest_id)
	{
		difficulty = _difficulty;
		quest_id = _quest_id;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftQuestPlay_DataTransfer), difficulty, quest_id)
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
