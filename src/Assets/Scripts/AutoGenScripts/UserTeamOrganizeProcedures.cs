/*
 * Sends the team organize-multiple message with a default team number and a list of team entries,
 * then the get-all-teams message, in one batch.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;

public class UserTeamOrganizeProcedures : BatchProcedures
{
	private int default_team_no;
	private List<Dorroto.PriveFenClient.Sdk.Model.UserTeamMultiple_Teams_DataJson> teams;

	public UserTeamOrganizeProcedures(RequestIndicator baseBehaviour)  : base (baseBehaviour) {}

	/// <summary>
	/// The list reference is kept, not copied, so edits the caller makes before Load runs are sent;
	/// default_team_no goes first, then teams.
	/// </summary>
	public BatchProcedures Add (int _default_team_no, List<Dorroto.PriveFenClient.Sdk.Model.UserTeamMultiple_Teams_DataJson> _teams)
	{
		default_team_no = _default_team_no;
		teams = _teams;
		return this;
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserTeamOrganizeMultiple_DataTransfer), default_team_no, teams)
				.AddMessage(typeof(DorrotoGiftUserTeamGetAll_DataTransfer))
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
