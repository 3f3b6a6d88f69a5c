
/*
 * Submits Google Play purchase data, its signature and a list time value for the current user,
 * then keeps the typed reply in DataManager.ProductPurchaseAtGoogleStoreResponse.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftProductPurchaseAtGoogleStore_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        // The expected order is purchase data, signature, list time. Both strings share a type, so
        // swapping them still casts cleanly but puts each value in the wrong field.
        var purchase_data__ = (string)arg[0];
        var purchase_signature__ = (string)arg[1];
        // Only a boxed long unboxes here; a boxed int throws InvalidCastException.
        var list_time_at__ = (long)arg[2];
        var param = new DorrotoGiftProductPurchaseAtGoogleStoreRequest
        {
            user_id = DataManager.user_id,
            purchase_data = purchase_data__,
            purchase_signature = purchase_signature__,
            list_time_at = list_time_at__,
        };
        return param;
    }

    public override Message.DoneRequest NewResponseDelegate()
    {
        return delegate(Message m)
        {
            DataManager.ProductPurchaseAtGoogleStoreResponse = m.Response as DorrotoGiftProductPurchaseAtGoogleStoreResponse;
        };
    }

    public override ShowMessageHandler ShowMessageDialogDelegate()
    {
        return delegate(Dorroto.PriveFenClient.Sdk.Net.Message m, int id)
        {
            if (m.IsRPCError)
            {
                var error_code = (int)m.ErrorResponse.error.code;
            }
            else
            {
            }
        };
    }
}
