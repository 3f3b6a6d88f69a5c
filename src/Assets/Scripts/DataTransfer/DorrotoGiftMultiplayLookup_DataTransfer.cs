/*
 * Looks up multiplayer state for DataManager.user_id. On success it stores the reply, plus its
 * raid event, raid event summary and encounter fields, in DataManager so that other code can read
 * them directly. An RPC error with code -32404 opens the no-encounter modal.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;

public class DorrotoGiftMultiplayLookup_DataTransfer : ProceduresDataTransfer
{

	static private DoneRequest doneRequest = (Dorroto.PriveFenClient.Sdk.Net.Message m) =>
	{
		// The response is stored first because the next three lines read their values from it.
		DataManager.MultiplayLookupResponse	= m.Response as DorrotoGiftMultiplayLookupResponse;
		DataManager.RaidEvent		= DataManager.MultiplayLookupResponse.result.raid_event;
		DataManager.RaidEventSummary	= DataManager.MultiplayLookupResponse.result.raid_event_summary;
		DataManager.Encounter		= DataManager.MultiplayLookupResponse.result.encounter;
	};
	
	static private ShowMessageHandler showMessageDialogDelegate = (Dorroto.PriveFenClient.Sdk.Net.Message m,int id) =>
	{
		if ( m.IsRPCError )
		{
			int errorCode = (int)m.ErrorResponse.error.code;
			switch ( errorCode )
			{
				// This is the only code with its own case. It calls ModalCommon.ShowNoEncount with
				// a null argument and sets m.IsShowDialog to true to mark that a dialog was shown.
				// Any other code falls to default and does nothing.
				case -32404:
					ModalCommon.ShowNoEncount(null);
					m.IsShowDialog = true;
					break;
					
				default:
					break;
			}
		}
		else
		{
		}
	};


	public DorrotoGiftMultiplayLookup_DataTransfer()
	{
	}
	
	/// <summary>
	/// arg is ignored. Only user_id is sent.
	/// </summary>
	public override RequestParam NewRequest(params object[] arg)
	{
		var request	= new DorrotoGiftMultiplayLookupRequest()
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
