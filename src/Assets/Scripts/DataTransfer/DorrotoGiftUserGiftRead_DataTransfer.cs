/*
 * Marks one user gift as read: NewRequest sends only the gift id, with no user id, and the
 * response delegate stores the reply in DataManager.UserGiftReadResponse; errors show no dialog.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserGiftRead_DataTransfer : ProceduresDataTransfer {
	public DorrotoGiftUserGiftRead_DataTransfer() {
	}

	public override RequestParam NewRequest(params object[] arg) {
		// arg[0] must be a boxed int; it becomes the request's id.
		int id = (int)arg[0];

		return new DorrotoGiftUserGiftReadRequest() {
			id = id,
		};
	}

	public override Message.DoneRequest NewResponseDelegate() {
		return delegate (Message m) {
			DataManager.UserGiftReadResponse = m.Response as DorrotoGiftUserGiftReadResponse;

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
