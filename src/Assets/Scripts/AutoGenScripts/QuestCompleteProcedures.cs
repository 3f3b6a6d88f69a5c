/*
 * Sends the quest complete message and then the quest limited shop message with "quest_clear", in
 * one batch, without parameters.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class QuestCompleteProcedures : BatchProcedures
{
	public QuestCompleteProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftQuestComplete_DataTransfer))
				.AddMessage(typeof(DorrotoGiftProductQuestLimitedShop_DataTransfer), "quest_clear")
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
