/*
 * Sends a request carrying only DataManager.user_id, ignoring any arguments. The response delegate
 * stores the reply in DataManager.UserGiftCountUnreadResponse, and errors are read but produce no
 * dialog.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserGiftCountUnread_DataTransfer : ProceduresDataTransfer {
	public DorrotoGiftUserGiftCountUnread_DataTransfer() {
	}

	public override RequestParam NewRequest(params object[] arg) {
		return new DorrotoGiftUserGiftCountUnreadRequest() {
			user_id = DataManager.user_id,
		};
	}

	public override Message.DoneRequest NewResponseDelegate() {
		return delegate (Message m) {
			// The as cast leaves the field null when the response is of another type.
			DataManager.UserGiftCountUnreadResponse = m.Response as DorrotoGiftUserGiftCountUnreadResponse;

		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate() {
		return delegate (Message m, int id) {
			if (m.IsRPCError) {
				int v_err_code = (int)m.ErrorResponse.error.code;
			}
			else {
				
			}
		};
	}
}
