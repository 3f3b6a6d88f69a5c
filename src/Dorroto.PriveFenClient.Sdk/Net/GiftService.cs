namespace Dorroto.PriveFenClient.Sdk.Net
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Net.Http;
	using System.Text;
	using System.Threading.Tasks;
	using Newtonsoft.Json.Linq;
	using UnityEngine.StandIn;

	/// <summary>
	/// サーバーとの通信: Message の一覧を JSON-RPC 2.0 のバッチ 1 回で送る
	/// </summary>
	public static class GiftService
	{
		/// <summary>
		/// サーバーの URL (設定: 環境変数 PRIVEFEN_SERVER_URL)
		/// </summary>
		public static string ServerUrl
		{
			get { return Environment.GetEnvironmentVariable("PRIVEFEN_SERVER_URL"); }
		}

		static readonly HttpClient client = new HttpClient();

		public static void SendBatchMessage(List<Message> messageList)
		{
			var batch = messageList.Select(m => new Dictionary<string, object>
			{
				{ "jsonrpc", "2.0" },
				{ "method", m.Request.Params.GetProcedure() },
				{ "params", m.Request.Params },
				{ "id", m.Request.ID },
			}).ToList();
			string body = new JSONPersister().Serialize(batch);
			Task.Run(() => Send(messageList, body));
		}

		static async Task Send(List<Message> messageList, string body)
		{
			JToken reply = null;
			try
			{
				HttpResponseMessage response = await client.PostAsync(ServerUrl, new StringContent(body, Encoding.UTF8, "application/json"));
				string text = await response.Content.ReadAsStringAsync();
				if (response.IsSuccessStatusCode)
				{
					reply = JSONPersister.Parse(text);
				}
			}
			catch (HttpRequestException)
			{
				messageList.ForEach(m => m.IsNoNetWork = true);
			}
			catch (Exception)
			{
			}

			var replies = new Dictionary<int, JToken>();
			foreach (JToken item in reply is JArray ? reply : new JArray { reply })
			{
				if (item is JObject && item["id"] != null && item["id"].Type == JTokenType.Integer)
					replies[(int)item["id"]] = item;
			}

			foreach (Message m in messageList.OrderBy(m => m.Request.ID))
			{
				JToken item;
				if (m.IsNoNetWork)
				{
				}
				else if (!replies.TryGetValue(m.Request.ID, out item))
				{
					m.IsSDKError = true;
				}
				else if (item["error"] != null && item["error"].Type != JTokenType.Null)
				{
					m.ErrorResponse = item.ToObject<ErrorResponse>(JSONPersister.serializer);
					m.IsRPCError = true;
				}
				else
				{
					try
					{
						m.Response = item.ToObject(m.Request.Params.GetResponseType(), JSONPersister.serializer) as ResponseBody;
					}
					catch (Exception)
					{
						m.IsSDKError = true;
					}
				}
				// DoneRequest はエンジンのフレームの処理で id の順に呼ぶ
				Player.Post(() => m.doneRequest(m));
			}
		}
	}
} // namespace Dorroto.PriveFenClient.Sdk.Net
