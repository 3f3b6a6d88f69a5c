namespace Dorroto.PriveFenClient.Sdk.Net
{
	/// <summary>
	/// JSON-RPC の 1 リクエストとその結果 (バッチの 1 件)
	/// </summary>
	public class Message
	{
		public delegate void DoneRequest(Message m);

		public MessageRequest Request { get; private set; }

		/// <summary>
		/// Params.GetResponseType() の型のレスポンス
		/// </summary>
		public ResponseBody Response { get; internal set; }

		public ErrorResponse ErrorResponse { get; internal set; }

		/// <summary>
		/// サーバーがエラーを返した (既知のエラーはハンドラが false に戻す)
		/// </summary>
		public bool IsRPCError { get; set; }

		public bool IsSDKError { get; internal set; }

		public bool IsNoNetWork { get; internal set; }

		public bool IsShowDialog { get; set; }

		internal DoneRequest doneRequest;

		public static Message BuildMessage(RequestParam param, DoneRequest doneRequest, int id)
		{
			return new Message
			{
				Request = new MessageRequest { ID = id, Params = param },
				doneRequest = doneRequest,
			};
		}
	}

	public class MessageRequest
	{
		/// <summary>
		/// JSON-RPC の id (バッチ内の番号)
		/// </summary>
		public int ID { get; internal set; }

		public RequestParam Params { get; internal set; }
	}

	/// <summary>
	/// JSON-RPC のエラーレスポンス
	/// </summary>
	public class ErrorResponse
	{
		public ErrorBody error;
	}

	public class ErrorBody
	{
		public int? code;

		public string message;
	}

	/// <summary>
	/// エラーコード (ErrorResponse.error.code を switch するための型)
	/// </summary>
	public enum ErrorEnum
	{
	}
} // namespace Dorroto.PriveFenClient.Sdk.Net
