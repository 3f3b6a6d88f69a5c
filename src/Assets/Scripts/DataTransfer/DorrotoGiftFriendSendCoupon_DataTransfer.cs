/*
 * Sends a gift to a friend. NewRequest takes the friend's user id and the user gift id and adds
 * DataManager.user_id as sender. The response delegate stores the reply in
 * DataManager.FriendSendCouponResponse, and the dialog delegate maps three RPC error codes to gift
 * error modals.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftFriendSendCoupon_DataTransfer : ProceduresDataTransfer {
	public DorrotoGiftFriendSendCoupon_DataTransfer() {
	}

	public override RequestParam NewRequest(params object[] arg) {
		// Both args must be boxed ints, friend id first and then gift id; unboxing any other type
		// throws InvalidCastException.
		int FriendUserId = (int)arg[0];
		int UserGiftId = (int)arg[1];

		return new DorrotoGiftFriendSendCouponRequest() {
			send_user_id = DataManager.user_id,
			user_id = FriendUserId,
			user_gift_id = UserGiftId,
		};
	}

	public override Message.DoneRequest NewResponseDelegate() {
		return delegate (Message m) {
			DataManager.FriendSendCouponResponse = m.Response as DorrotoGiftFriendSendCouponResponse;

		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate() {
		return delegate (Message m, int id) {
			if (m.IsRPCError) {
				int v_err_code = (int)m.ErrorResponse.error.code;
				if (v_err_code == -32406) {
					ModalCommon.ShowGiftErrorSameFriend (null);
					m.IsShowDialog = true;
				}
				if (v_err_code == -32408) {
					ModalCommon.ShowGiftErrorExpired (null);
					m.IsShowDialog = true;
				}
				if (v_err_code == -32410) {
					ModalCommon.ShowGiftErrorGiftCode (null);
					m.IsShowDialog = true;
				}
			}
			else {
				
			}
		};
	}
}
