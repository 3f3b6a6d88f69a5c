/*
 * Loads the current user's active pawns, with sphere data, and stores the reply in
 * DataManager.UserPawnFindByUserResponse. It then calls DataManager.SortUserPawn so the stored
 * pawns are reordered as soon as they arrive.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;

public class DorrotoGiftUserPawnFindByUser_DataTransfer : ProceduresDataTransfer
{

	static private DoneRequest doneRequest = (Dorroto.PriveFenClient.Sdk.Net.Message m) =>
	{
		DataManager.UserPawnFindByUserResponse	= m.Response as DorrotoGiftUserPawnFindByUserResponse;
		// Runs after the assignment so the sort works on the reply just stored.
		DataManager.SortUserPawn();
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


	public DorrotoGiftUserPawnFindByUser_DataTransfer()
	{
	}
	
	public override RequestParam NewRequest(params object[] arg)
	{
		// Asks only for active pawns, with user sphere data but without pawn data or skills. arg
		// is ignored.
		var request	= new DorrotoGiftUserPawnFindByUserRequest()
		{
			user_id		= DataManager.user_id,
			is_active	= true,
			with_pawn_data	= false,
			with_skill	= false,
			with_user_sphere_data	= true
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
