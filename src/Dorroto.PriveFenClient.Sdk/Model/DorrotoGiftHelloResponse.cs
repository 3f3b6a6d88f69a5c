using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// Comparing result.data with the word sent confirms the round trip.
	/// </summary>
	public class DorrotoGiftHelloResponse : ResponseBody
	{
		// [JsonName("result")] は、レスポンス(JSON)の"result" を、このオブジェクトにマッピングするために必要です。
		// 自動生成するために通信テーブルにも JSON ノードの定義が必要ですので、必ず　result　で指定してください。
		// ※ Unity版では、result は JSON でも { } で返却されていますが、互換性を持たせたいので、それに対応させています。

		[JsonName("result")]
		public DorrotoGiftHelloResultData result;
	}

	public class DorrotoGiftHelloResultData
	{
		public string data { get; set; } //投げた言葉を返してくれます
	}
}
