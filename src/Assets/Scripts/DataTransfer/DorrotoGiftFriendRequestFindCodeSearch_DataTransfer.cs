/*
 * Looks up a user by code: NewRequest pairs the caller's code with DataManager.user_id, the
 * response delegate stores the reply in DataManager.FriendRequestFindCodeSearchResponse, and the
 * dialog delegate maps three RPC error codes to modals.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftFriendRequestFindCodeSearch_DataTransfer : ProceduresDataTransfer {
	public DorrotoGiftFriendRequestFindCodeSearch_DataTransfer() {
	}

	public override RequestParam NewRequest(params object[] arg) {
		// arg[0] must be a string or null; an empty argument array throws
		// IndexOutOfRangeException.
		var user_code = (string)arg[0];

		return new DorrotoGiftFriendRequestFindCodeSearchRequest() {
			user_id = DataManager.user_id,
			user_code = user_code,
		};
	}

	public override Message.DoneRequest NewResponseDelegate() {
		return delegate (Message m) {
			DataManager.FriendRequestFindCodeSearchResponse = m.Response as DorrotoGiftFriendRequestFindCodeSearchResponse;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate() {
		return delegate (Message m, int id) {
			if (m.IsRPCError) {
				int v_err_code = (int)m.ErrorResponse.error.code;
				// Each matched code shows its modal and then sets IsShowDialog. The checks are
				// separate ifs, but the codes differ, so at most one of them fires.
				if (v_err_code == -32404) {
					ModalCommon.ShowSearchFriendNotFound (null);
					m.IsShowDialog = true;
				}
				if (v_err_code == -32406) {
					ModalCommon.ShowOverMyFriend ("フレンド検索", null);
					m.IsShowDialog = true;
				}
				if (v_err_code == -32405) {
					ModalCommon.ShowOverOpponentFriend ("フレンド検索", null);
					m.IsShowDialog = true;
				}
			}
			else {
				
			}
		};
	}
}
