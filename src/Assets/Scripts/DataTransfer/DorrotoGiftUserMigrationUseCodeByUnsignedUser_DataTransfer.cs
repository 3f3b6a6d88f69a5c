/*
 * Takes over an account by user code and code without sending a user id. NewRequest adds device
 * token, UDID, device name, OS type and version, and the notification setting from DataManager.
 * The response delegate copies the returned identity into DataManager and calls SavePlayerPrefs,
 * while codes -32404 and -32400 both show the takeover error modal.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserMigrationUseCodeByUnsignedUser_DataTransfer : ProceduresDataTransfer {
	public DorrotoGiftUserMigrationUseCodeByUnsignedUser_DataTransfer() {
	}

	public override RequestParam NewRequest(params object[] arg) {
		// Both args must be strings, with the user code first and then the code.
		var user_code = (string)arg[0];
		var code = (string)arg[1];

		return new DorrotoGiftUserMigrationUseCodeByUnsignedUserRequest() {
			user_code = user_code,
			code = code,
			device_token = DataManager.DeviceToken,
			udid = DataManager.UDID,
			device_name = DataManager.DeviceName,
			os_type = DataManager.OSType,
			os_version = DataManager.OSVersion,
			allow_notification = DataManager.use_push_notification,
		};
	}

	public override Message.DoneRequest NewResponseDelegate() {
		return delegate (Message m) {
			DataManager.UserMigrationUseCodeByUnsignedUserResponse = m.Response as DorrotoGiftUserMigrationUseCodeByUnsignedUserResponse;

			// These lines overwrite the current user id, code, token, secret, name and comment
			// with the server's values. result.user_id is nullable, and .Value throws
			// InvalidOperationException when it has no value.
			DataManager.user_id = DataManager.UserMigrationUseCodeByUnsignedUserResponse.result.user_id.Value;
			DataManager.user_code = DataManager.UserMigrationUseCodeByUnsignedUserResponse.result.user_code;
			DataManager.user_token = DataManager.UserMigrationUseCodeByUnsignedUserResponse.result.token;
			DataManager.secret = DataManager.UserMigrationUseCodeByUnsignedUserResponse.result.secret;
			DataManager.user_name = DataManager.UserMigrationUseCodeByUnsignedUserResponse.result.user_name;
			DataManager.comment = DataManager.UserMigrationUseCodeByUnsignedUserResponse.result.comment;
			// All fields, including IsTutorial, are assigned before SavePlayerPrefs, so the save
			// runs after the whole identity has been replaced.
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
