/*
 * Sends a strengthen request for one target pawn and a list of other pawn ids from the caller,
 * with DataManager.user_id. It asks for pawn data, skills and sphere data in the reply, which it
 * stores in DataManager.UserPawnSyncStrengthenResponse.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;

public class DorrotoGiftUserPawnSyncStrengthen_DataTransfer : ProceduresDataTransfer
{

	/// <summary>
	/// Each reply replaces the previous one.
	/// </summary>
	static private DoneRequest doneRequest = (Dorroto.PriveFenClient.Sdk.Net.Message m) =>
	{
		DataManager.UserPawnSyncStrengthenResponse	= m.Response as DorrotoGiftUserPawnSyncStrengthenResponse;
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


	public DorrotoGiftUserPawnSyncStrengthen_DataTransfer()
	{
	}
	
	public override RequestParam NewRequest(params object[] arg)
	{
		// arg[0] must be a boxed int and arg[1] a List<int>. A wrong type throws
		// InvalidCastException, and fewer than two items throw IndexOutOfRangeException.
		int user_pawn_id = (int)arg[0];
		List<int> user_pawn_id_list = (List<int>)arg[1];

		// Unlike the find-by-user request, all three with_ flags are true, so the reply carries
		// pawn data, skills and user sphere data.
		var request	= new DorrotoGiftUserPawnSyncStrengthenRequest()
		{
			user_id		= DataManager.user_id,
			user_pawn_id		= user_pawn_id,
			user_pawn_id_list		= user_pawn_id_list,
			with_pawn_data = true,
			with_skill = true,
			with_user_sphere_data = true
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
