/*
 * Sends an evolve request for one target pawn and a list of other pawn ids, both taken from the
 * caller's arguments, together with DataManager.user_id. It stores the reply in
 * DataManager.UserPawnSyncEvolveResponse.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;

public class DorrotoGiftUserPawnSyncEvolve_DataTransfer : ProceduresDataTransfer
{

	/// <summary>
	/// Each reply replaces the stored one. A reply of another type stores null.
	/// </summary>
	static private DoneRequest doneRequest = (Dorroto.PriveFenClient.Sdk.Net.Message m) =>
	{
		DataManager.UserPawnSyncEvolveResponse	= m.Response as DorrotoGiftUserPawnSyncEvolveResponse;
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


	public DorrotoGiftUserPawnSyncEvolve_DataTransfer()
	{
	}
	
	public override RequestParam NewRequest(params object[] arg)
	{
		// arg[0] must be a boxed int exactly; unboxing a long or short throws InvalidCastException
		// even when the value fits. arg[1] must be a List<int>, and arg needs at least two items.
		int user_pawn_id = (int)arg[0];
		List<int> user_pawn_id_list = (List<int>)arg[1];
		var request	= new DorrotoGiftUserPawnSyncEvolveRequest()
		{
			user_id		= DataManager.user_id,
			user_pawn_id		= user_pawn_id,
			user_pawn_id_list		= user_pawn_id_list,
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
