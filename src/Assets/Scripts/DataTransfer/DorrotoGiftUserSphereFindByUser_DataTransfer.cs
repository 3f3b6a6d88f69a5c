/*
 * Loads the current user's active spheres, with sphere data and group data, and stores the reply
 * in DataManager.UserSphereFindByUserResponse. The error handler has only a default case, so no
 * dialog is shown for any code.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;

public class DorrotoGiftUserSphereFindByUser_DataTransfer : ProceduresDataTransfer
{

	/// <summary>
	/// Each reply replaces the stored one.
	/// </summary>
	static private DoneRequest doneRequest = (Dorroto.PriveFenClient.Sdk.Net.Message m) =>
	{
		DataManager.UserSphereFindByUserResponse	= m.Response as DorrotoGiftUserSphereFindByUserResponse;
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


	public DorrotoGiftUserSphereFindByUser_DataTransfer()
	{
	}
	
	public override RequestParam NewRequest(params object[] arg)
	{
		// is_active limits the result to active spheres. with_sphere_data and with_group ask for
		// both kinds of detail. arg is ignored.
		var request	= new DorrotoGiftUserSphereFindByUserRequest()
		{
			user_id		= DataManager.user_id,
			is_active	= true,
			with_sphere_data	= true,
			with_group	= true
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
