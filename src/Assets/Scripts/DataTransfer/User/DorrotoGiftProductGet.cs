
/*
 * Requests the product list for one shop, sending the user id, DataManager.OSType and a shop type
 * string. The reply is filed by its own ShopType into the crystal or the limited slot in
 * DataManager, so each shop's list is cached separately.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftProductGet_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        var shop_type__ = (string)arg[0];
        var param = new DorrotoGiftProductGetRequest
        {
            user_id = DataManager.user_id,
            os_type = DataManager.OSType,
            shop_type = shop_type__,
        };
        return param;
    }

    public override Message.DoneRequest NewResponseDelegate()
    {
        return delegate(Message m)
        {
            DorrotoGiftProductGetResponse response = m.Response as DorrotoGiftProductGetResponse;

            // The reply's ShopType, not the requested string, picks the slot; a type other than
            // CRYSTAL or LIMITED matches neither branch and nothing is stored.
            if (response.ShopType == Constants.ShopTypeNum.CRYSTAL)
            {
                DataManager.ProductGetCrystalShopResponse = response;
            }
            else if (response.ShopType == Constants.ShopTypeNum.LIMITED)
            {
                DataManager.ProductGetLimitedShopResponse = response;
            }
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
