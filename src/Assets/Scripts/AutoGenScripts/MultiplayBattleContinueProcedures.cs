/*
 * Sends the multiplay battle continue message for one stored encounter id, then a user lookup, in
 * one batch.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class MultiplayBattleContinueProcedures : BatchProcedures
{
	private int _encounter_id;

	public MultiplayBattleContinueProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	public BatchProcedures Add (int _encounter_id)
	{
		// this is needed because the parameter shares the field's name; without it the parameter
		// would be assigned to itself and the field would stay 0.
		this._encounter_id = _encounter_id;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftMultiplayBattleContinue_DataTransfer), _encounter_id)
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
