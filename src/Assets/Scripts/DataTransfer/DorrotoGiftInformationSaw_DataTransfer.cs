/*
 * Reports a viewed information entry: NewRequest sends its id with DataManager.user_id, the
 * response delegate stores the reply in DataManager.InformationSawResponse, and the dialog
 * delegate reads the RPC error code without showing a dialog.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftInformationSaw_DataTransfer : ProceduresDataTransfer {
	public DorrotoGiftInformationSaw_DataTransfer() {
	}

	public override RequestParam NewRequest(params object[] arg) {
		// arg[0] must be a boxed int; it becomes information_id.
		int id = (int)arg[0];

		return new DorrotoGiftInformationSawRequest() {
			user_id = DataManager.user_id,
			information_id = id,
		};
	}

	public override Message.DoneRequest NewResponseDelegate() {
		return delegate (Message m) {
			DataManager.InformationSawResponse = m.Response as DorrotoGiftInformationSawResponse;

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
