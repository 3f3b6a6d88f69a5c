/*
 * Requests a coupon list for DataManager.user_id with no arguments and stores the reply in
 * DataManager.UserGiftCouponListUpReceiveResponse; the error handler shows no dialog for any code.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserGiftCouponListUpReceive_DataTransfer : ProceduresDataTransfer {
	public DorrotoGiftUserGiftCouponListUpReceive_DataTransfer() {
	}

	public override RequestParam NewRequest(params object[] arg) {
		return new DorrotoGiftUserGiftCouponListUpReceiveRequest() {
			user_id = DataManager.user_id,
		};
	}

	public override Message.DoneRequest NewResponseDelegate() {
		return delegate (Message m) {
			DataManager.UserGiftCouponListUpReceiveResponse = m.Response as DorrotoGiftUserGiftCouponListUpReceiveResponse;

		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate() {
		return delegate (Message m, int id) {
			// Only the error branch reads anything, and neither branch sets IsShowDialog.
			if (m.IsRPCError) {
				int v_err_code = (int)m.ErrorResponse.error.code;
			}
			else {
				
			}
		};
	}
}
