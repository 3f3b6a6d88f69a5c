/*
 * Uses a coupon gift: NewRequest sends the user gift id with DataManager.user_id, the response
 * delegate stores the reply in DataManager.UserGiftUseCouponResponse, and error codes show no
 * dialog.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserGiftUseCoupon_DataTransfer : ProceduresDataTransfer {
	public DorrotoGiftUserGiftUseCoupon_DataTransfer() {
	}

	public override RequestParam NewRequest(params object[] arg) {
		// arg[0] must be a boxed int holding the user gift id, sent as the request's id.
		int UserGiftId = (int)arg[0];

		return new DorrotoGiftUserGiftUseCouponRequest() {
			user_id = DataManager.user_id,
			id = UserGiftId,
		};
	}

	public override Message.DoneRequest NewResponseDelegate() {
		return delegate (Message m) {
			DataManager.UserGiftUseCouponResponse = m.Response as DorrotoGiftUserGiftUseCouponResponse;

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
