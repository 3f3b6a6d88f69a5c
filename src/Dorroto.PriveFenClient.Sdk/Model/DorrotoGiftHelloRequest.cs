/*
 * Request parameters for "dorroto.gift.hello", paired with DorrotoGiftHelloResponse as its
 * response type. It carries a single word.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftHelloRequest : RequestParam
	{
		public static readonly string PROCEDURE = "dorroto.gift.hello";
		public override string GetProcedure() { return PROCEDURE; }
		public override Type GetResponseType() { return typeof(DorrotoGiftHelloResponse); }

		/// <summary>
		/// 投げたい言葉を選択してください
		/// </summary>
		public string word { get; set; }

		/// <summary>
		/// The word defaults to "World", so an unmodified request still sends a value.
		/// </summary>
		public DorrotoGiftHelloRequest()
		{
			word = "World";
		}
	}
}
