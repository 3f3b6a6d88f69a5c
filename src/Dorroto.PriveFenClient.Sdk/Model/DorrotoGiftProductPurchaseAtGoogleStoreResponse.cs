using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
							
namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// Google課金
	/// </summary>
	public class DorrotoGiftProductPurchaseAtGoogleStoreResponse : ResponseBody
	{
		/// <summary>
		/// Maps the reply's "result" object. Status and message are nullable, so a reply that omits
		/// either leaves it null instead of false or empty.
		/// </summary>
		[JsonName("result")]
		public DorrotoGiftProductPurchaseAtGoogleStoreResultData result;
	}
	
	/// <summary>
	/// Google課金
	/// </summary>
	public class DorrotoGiftProductPurchaseAtGoogleStoreResultData
	{
		/// <summary>
		/// status
		/// </summary>
		public bool?  status { get; set; }
		
		/// <summary>
		/// message
		/// </summary>
		public string  message { get; set; }
	}
}
