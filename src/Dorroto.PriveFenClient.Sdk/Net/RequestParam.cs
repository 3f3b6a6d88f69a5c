namespace Dorroto.PriveFenClient.Sdk.Net
{
	using System;

	/// <summary>
	/// JSON-RPC の params になるリクエストの基底
	/// </summary>
	public abstract class RequestParam
	{
		public abstract string GetProcedure();

		public abstract Type GetResponseType();
	}
} // namespace Dorroto.PriveFenClient.Sdk.Net
