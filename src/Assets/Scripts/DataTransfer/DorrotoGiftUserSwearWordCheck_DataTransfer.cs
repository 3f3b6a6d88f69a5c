/*
 * Checks a word with the server: NewRequest sends arg[0] as the word, and the reply is stored in
 * DataManager.UserSwearWordCheckResponse.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserSwearWordCheck_DataTransfer : ProceduresDataTransfer {
	public DorrotoGiftUserSwearWordCheck_DataTransfer() {
	}

	public override RequestParam NewRequest(params object[] arg) {
		var word = (string)arg[0];

		return new DorrotoGiftUserSwearWordCheckRequest() {
			word = word,
		};
	}

	public override Message.DoneRequest NewResponseDelegate() {
		return delegate (Message m) {
			DataManager.UserSwearWordCheckResponse = m.Response as DorrotoGiftUserSwearWordCheckResponse;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate() {
		return delegate (Message m, int id) {
			if (m.IsRPCError) {
				int v_err_code = (int)m.ErrorResponse.error.code;
				// For -32403 no modal is shown. IsRPCError is reset to false instead, so later
				// reads of the flag on this message see no error.
				if (v_err_code == -32403) {
					m.IsRPCError = false;
				}
			}
		};
	}
}
