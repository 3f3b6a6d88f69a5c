/*
 * Sends a sell request for the pawn ids the caller passes and stores the server's reply in
 * DataManager.UserPawnSellResponse. Error codes have no special handling, so no dialog is shown
 * from here.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;

public class DorrotoGiftUserPawnSell_DataTransfer : ProceduresDataTransfer
{

	/// <summary>
	/// Each reply replaces the previous sell result.
	/// </summary>
	static private DoneRequest doneRequest = (Dorroto.PriveFenClient.Sdk.Net.Message m) =>
	{
		DataManager.UserPawnSellResponse	= m.Response as DorrotoGiftUserPawnSellResponse;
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


	public DorrotoGiftUserPawnSell_DataTransfer()
	{
	}
	
	public override RequestParam NewRequest(params object[] arg)
	{
		// arg[0] must be a List<int>. Any other type throws InvalidCastException, and an empty arg
		// throws IndexOutOfRangeException.
		List<int> id = (List<int>)arg[0];
		var request	= new DorrotoGiftUserPawnSellRequest()
		{
			user_id		= DataManager.user_id,
			id		= id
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
