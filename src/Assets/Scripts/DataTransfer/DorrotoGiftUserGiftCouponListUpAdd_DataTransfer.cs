/*
 * Requests a coupon list for DataManager.user_id with no arguments and stores the reply in
 * DataManager.UserGiftCouponListUpAddResponse; the error handler shows no dialog for any code.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserGiftCouponListUpAdd_DataTransfer : ProceduresDataTransfer {
	public DorrotoGiftUserGiftCouponListUpAdd_DataTransfer() {
	}

	public override RequestParam NewRequest(params object[] arg) {
		return new DorrotoGiftUserGiftCouponListUpAddRequest() {
			user_id = DataManager.user_id,
		};
	}

	public override Message.DoneRequest NewResponseDelegate() {
		return delegate (Message m) {
			// Each completed request replaces the previously stored response; a mismatched type
			// stores null.
			DataManager.UserGiftCouponListUpAddResponse = m.Response as DorrotoGiftUserGiftCouponListUpAddResponse;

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
