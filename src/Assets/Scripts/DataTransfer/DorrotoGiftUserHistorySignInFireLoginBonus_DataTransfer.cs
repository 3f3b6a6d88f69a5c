/*
 * Sends a request carrying only DataManager.user_id, ignoring any arguments. It stores the reply
 * in DataManager.UserHistorySignInFireLoginBonusResponse, and the error handler reads the code but
 * shows no dialog.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserHistorySignInFireLoginBonus_DataTransfer : ProceduresDataTransfer {
	public DorrotoGiftUserHistorySignInFireLoginBonus_DataTransfer() {
	}

	public override RequestParam NewRequest(params object[] arg) {
		return new DorrotoGiftUserHistorySignInFireLoginBonusRequest() {
			user_id = DataManager.user_id,
		};
	}

	public override Message.DoneRequest NewResponseDelegate() {
		return delegate (Message m) {
			// This delegate only stores the response; unlike the migration transfers, it changes
			// no other DataManager state.
			DataManager.UserHistorySignInFireLoginBonusResponse = m.Response as DorrotoGiftUserHistorySignInFireLoginBonusResponse;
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
