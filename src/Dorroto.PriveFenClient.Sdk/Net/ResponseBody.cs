namespace Dorroto.PriveFenClient.Sdk.Net
{
	/// <summary>
	/// JSON-RPC のレスポンスの基底 (データは各派生クラスの result フィールド)
	/// </summary>
	public class ResponseBody
	{
	}
} // namespace Dorroto.PriveFenClient.Sdk.Net
