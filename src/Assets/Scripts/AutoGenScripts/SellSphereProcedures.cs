/*
 * Sends the sphere sell message for a stored list of sphere ids, then the user sphere, user pawn
 * and user lookup messages, in that order, as one batch.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;

public class SellSphereProcedures : BatchProcedures
{
	private List<int> sphere_id;

	public SellSphereProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// The list reference is stored, not copied, so changes the caller makes to it before Load runs
	/// reach the sell message; a null list stays null.
	/// </summary>
	public BatchProcedures AddId (List<int> _sphere_id)
	{
		sphere_id = _sphere_id;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserSphereSell_DataTransfer), sphere_id)
				.AddMessage(typeof(DorrotoGiftUserSphereFindByUser_DataTransfer))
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
