
/*
 * Submits an App Store receipt with a list time value for the current user and keeps the typed
 * reply in DataManager.ProductPurchaseAtAppStoreResponse.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftProductPurchaseAtAppStore_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        var receipt__ = (string)arg[0];
        // The second argument must be a boxed long. A boxed int fails this unboxing cast even
        // though its value would fit, so callers must pass 5L rather than 5.
        var list_time_at__ = (long)arg[1];
        var param = new DorrotoGiftProductPurchaseAtAppStoreRequest
        {
            user_id = DataManager.user_id,
            receipt = receipt__,
            list_time_at = list_time_at__,
        };
        return param;
    }

    public override Message.DoneRequest NewResponseDelegate()
    {
        return delegate(Message m)
        {
            DataManager.ProductPurchaseAtAppStoreResponse = m.Response as DorrotoGiftProductPurchaseAtAppStoreResponse;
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
