/*
 * Takes over an account while a user id is held. NewRequest sends DataManager.user_id with the
 * entered user code and code. The response delegate replaces the stored identity with the returned
 * one, clears IsTutorial and calls SavePlayerPrefs, and codes -32404 and -32400 both show the same
 * takeover error modal.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserMigrationUseCode_DataTransfer : ProceduresDataTransfer {
	public DorrotoGiftUserMigrationUseCode_DataTransfer() {
	}

	public override RequestParam NewRequest(params object[] arg) {
		var user_code = (string)arg[0];
		var code = (string)arg[1];

		return new DorrotoGiftUserMigrationUseCodeRequest() {
			user_id = DataManager.user_id,
			user_code = user_code,
			code = code,
		};
	}

	public override Message.DoneRequest NewResponseDelegate() {
		return delegate (Message m) {
			DataManager.UserMigrationUseCodeResponse = m.Response as DorrotoGiftUserMigrationUseCodeResponse;

			// The response must carry a result with user_id set, or .Value throws
			// InvalidOperationException. The returned id replaces the one that was sent in the
			// request.
			DataManager.user_id = DataManager.UserMigrationUseCodeResponse.result.user_id.Value;
			DataManager.user_code = DataManager.UserMigrationUseCodeResponse.result.user_code;
			DataManager.user_token = DataManager.UserMigrationUseCodeResponse.result.token;
			DataManager.secret = DataManager.UserMigrationUseCodeResponse.result.secret;
			DataManager.user_name = DataManager.UserMigrationUseCodeResponse.result.user_name;
			DataManager.comment = DataManager.UserMigrationUseCodeResponse.result.comment;
			DataManager.IsTutorial = false;
			DataManager.SavePlayerPrefs();
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate() {
		return delegate (Message m, int id) {
			if (m.IsRPCError) {
				int v_err_code = (int)m.ErrorResponse.error.code;
				if (v_err_code == -32404) {
					ModalCommon.ShowTakeoverError (null);
					m.IsShowDialog = true;
				}
				if (v_err_code == -32400) {
					ModalCommon.ShowTakeoverError (null);
					m.IsShowDialog = true;
				}
			}
			else {
				
			}
		};
	}
}
