/*
 * Loads every team of the current user plus an optional helper, then rebuilds DataManager state
 * from the reply. NewRequest adds the helper's user id and team leader pawn id as strings when
 * DataManager.Helper_User is set. The done delegate wraps the returned helper in a CharaInfo and
 * turns each non-null team slot into a PartyInfo numbered by its slot.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;

public class DorrotoGiftUserTeamGetAll_DataTransfer : ProceduresDataTransfer
{

	static private DoneRequest doneRequest = (Dorroto.PriveFenClient.Sdk.Net.Message m) =>
	{
		// Stored first because every following line reads from this response.
		DataManager.UserTeamGetAllResponse	= m.Response as DorrotoGiftUserTeamGetAllResponse;

		// Helper_Pawn is replaced on every reply with a new CharaInfo built from result.helper.
		DataManager.Helper_Pawn	= new CharaInfo(DataManager.UserTeamGetAllResponse.result.helper);

		// Clearing first means the list holds only teams from this reply. Example: if team1 and
		// team3 are present and team2 is null, the list becomes PartyInfo(1, ...) then
		// PartyInfo(3, ...), so list index and team number can differ.
		DataManager.PartyInfoList.Clear();
		if ( DataManager.UserTeamGetAllResponse.result.team1 != null )
			DataManager.PartyInfoList.Add(new PartyInfo(1,DataManager.UserTeamGetAllResponse.result.team1));
		if ( DataManager.UserTeamGetAllResponse.result.team2 != null )
			DataManager.PartyInfoList.Add(new PartyInfo(2,DataManager.UserTeamGetAllResponse.result.team2));
		if ( DataManager.UserTeamGetAllResponse.result.team3 != null )
			DataManager.PartyInfoList.Add(new PartyInfo(3,DataManager.UserTeamGetAllResponse.result.team3));
		if ( DataManager.UserTeamGetAllResponse.result.team4 != null )
			DataManager.PartyInfoList.Add(new PartyInfo(4,DataManager.UserTeamGetAllResponse.result.team4));
		if ( DataManager.UserTeamGetAllResponse.result.team5 != null )
			DataManager.PartyInfoList.Add(new PartyInfo(5,DataManager.UserTeamGetAllResponse.result.team5));
	};
	
	static private ShowMessageHandler showMessageDialogDelegate = (Dorroto.PriveFenClient.Sdk.Net.Message m,int id) =>
	{
		if ( m.IsRPCError )
		{
			int errorCode = (int)m.ErrorResponse.error.code;
			switch ( errorCode )
			{
				default:
					break;
			}
		}
		else
		{
		}
	};


	public DorrotoGiftUserTeamGetAll_DataTransfer()
	{
	}
	
	public override RequestParam NewRequest(params object[] arg)
	{
		// helper_id is null when there is no helper user or its id is null; otherwise it is the id
		// as a string. helper_pawn_id applies the same rule to Helper_User.team_leader.id and
		// reads team_leader only when Helper_User is set. arg is ignored.
		var request	= new DorrotoGiftUserTeamGetAllRequest()
		{
			user_id		= DataManager.user_id,
			helper_id		= DataManager.Helper_User == null ? null : ( DataManager.Helper_User.id == null ? null : DataManager.Helper_User.id.ToString() ),
			helper_pawn_id	= DataManager.Helper_User == null ? null : ( DataManager.Helper_User.team_leader.id == null ? null : DataManager.Helper_User.team_leader.id.ToString() )
		};
		return request;
	}

	public override DoneRequest NewResponseDelegate()
	{
		return doneRequest;
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return showMessageDialogDelegate;
	}
}
