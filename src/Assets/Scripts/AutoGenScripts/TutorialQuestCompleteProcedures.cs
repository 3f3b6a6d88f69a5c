/*
 * Sends a batch holding only the quest complete message; unlike QuestCompleteProcedures, no
 * limited shop message follows it.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class TutorialQuestCompleteProcedures : BatchProcedures
{
	public TutorialQuestCompleteProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftQuestComplete_DataTransfer))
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
