/*
 * Requests the login-limited shop products for DataManager.user_id and a display type given by the
 * caller. The done delegate keeps the first non-empty product list it receives. A new reply
 * replaces the stored one only when nothing is stored yet or the stored list is empty.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;

public class DorrotoGiftProductLoginLimitedShop_DataTransfer : ProceduresDataTransfer
{

	static private DoneRequest doneRequest = (Dorroto.PriveFenClient.Sdk.Net.Message m) =>
	{
		var Result	= m.Response as DorrotoGiftProductLoginLimitedShopResponse;
		// First reply: nothing is stored yet, so it is taken as is.
		if ( DataManager.ProductLoginLimitedShopResponse == null )
		{
			DataManager.ProductLoginLimitedShopResponse	= Result;
			return;
		}

		// Example: if the stored list has 3 items and a new reply arrives, neither branch runs and
		// the 3 items stay. If the stored list has 0 items, the new reply replaces it, even if
		// that reply is empty too.
		if ( DataManager.ProductLoginLimitedShopResponse.result.list.Count == 0 )
		{
			DataManager.ProductLoginLimitedShopResponse	= Result;
			return;
		}
	};
	
	static private ShowMessageHandler showMessageDialogDelegate = (Dorroto.PriveFenClient.Sdk.Net.Message m,int id) =>
	{
		if ( m.IsRPCError )
		{
			int errorCode = (int)m.ErrorResponse.error.code;
			switch ( errorCode )
			{
				default:
					break;
			}
		}
		else
		{
		}
	};


	public DorrotoGiftProductLoginLimitedShop_DataTransfer()
	{
	}
	
	public override RequestParam NewRequest(params object[] arg)
	{
		// arg[0] must be a string or null. Any other type makes the cast throw
		// InvalidCastException, and an empty arg throws IndexOutOfRangeException.
		string display_type = (string)arg[0];
		
		var request	= new DorrotoGiftProductLoginLimitedShopRequest()
		{
			user_id		= DataManager.user_id,
			display_type	= display_type
		};
		return request;
	}

	public override DoneRequest NewResponseDelegate()
	{
		return doneRequest;
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return showMessageDialogDelegate;
	}
}
