using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
							
namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// クリスタルチャージ
	/// </summary>
	public class DorrotoGiftProductPurchaseAtGoldResponse : ResponseBody
	{
		/// <summary>
		/// Maps the reply's "result" object. Status is a nullable bool, so a reply without it reads
		/// as null rather than false.
		/// </summary>
		[JsonName("result")]
		public DorrotoGiftProductPurchaseAtGoldResultData result;
	}
	
	/// <summary>
	/// クリスタルチャージ
	/// </summary>
	public class DorrotoGiftProductPurchaseAtGoldResultData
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
