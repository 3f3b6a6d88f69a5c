/*
 * Builds the information-get request for DataManager.user_id and stores the server's reply in
 * DataManager.InformationGetResponse. The caller gets the request from NewRequest and the two
 * handlers from NewResponseDelegate and ShowMessageDialogDelegate.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;

public class DorrotoGiftInformationGet_DataTransfer : ProceduresDataTransfer
{

	/// <summary>
	/// Static, so every instance shares this one delegate and each reply replaces the last one
	/// stored. The as cast stores null if the reply is of another type.
	/// </summary>
	static private DoneRequest doneRequest = (Dorroto.PriveFenClient.Sdk.Net.Message m) =>
	{
		DataManager.InformationGetResponse	= m.Response as DorrotoGiftInformationGetResponse;
	};
	
	/// <summary>
	/// Reads the RPC error code, but the switch has only a default case, so no dialog is shown and
	/// m is left unchanged.
	/// </summary>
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


	public DorrotoGiftInformationGet_DataTransfer()
	{
	}
	
	/// <summary>
	/// arg is ignored. user_id is read when the request is built, so a later change to
	/// DataManager.user_id does not alter a request already made.
	/// </summary>
	public override RequestParam NewRequest(params object[] arg)
	{
		var request	= new DorrotoGiftInformationGetRequest()
		{
			user_id		= DataManager.user_id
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
