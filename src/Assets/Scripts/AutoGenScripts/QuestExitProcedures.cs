/*
 * Sends the quest exit message with a stored quest key and battle count, then the quest limited
 * shop message with "quest_giveup", in one batch.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class QuestExitProcedures : BatchProcedures
{
	private string quest_key;
	private int battle_count;

	public QuestExitProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// The key and count go to the exit message as given; without this call they are null and 0.
	/// </summary>
	public BatchProcedures Add (string _quest_key, int _battle_count)
	{
		quest_key = _quest_key;
		battle_count = _battle_count;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftQuestExit_DataTransfer), quest_key, battle_count)
				.AddMessage(typeof(DorrotoGiftProductQuestLimitedShop_DataTransfer), "quest_giveup")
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
