/*
 * Sends a list of messages as one JSON-RPC 2.0 batch over HTTP POST and blocks until the reply
 * arrives. Replies are matched to messages by integer id. Each matched message gets exactly one
 * outcome: no network, SDK error, RPC error or a parsed response. Callbacks are then posted in
 * ascending request ID order.
 */
namespace Dorroto.PriveFenClient.Sdk.Net
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Net.Http;
	using System.Text;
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

		/// <summary>
		/// 送信して返事を待ち、各 Message の DoneRequest を次のフレームの始めに id の順に呼ぶ
		/// (フレームの処理が返事を待つので、実行は毎回同じフレームで進む)
		/// </summary>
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

			JToken reply = null;
			try
			{
				// When the status is not a success, reply stays null, so every message ends up as
				// an SDK error.
				HttpResponseMessage response = client.PostAsync(ServerUrl, new StringContent(body, Encoding.UTF8, "application/json")).Result;
				if (response.IsSuccessStatusCode)
				{
					reply = JSONPersister.Parse(response.Content.ReadAsStringAsync().Result);
				}
			}
			catch (AggregateException exp) when (exp.InnerException is HttpRequestException)
			{
				// Only a transport failure marks the messages as no network. Any other exception
				// is dropped, and with reply still null each message becomes an SDK error.
				messageList.ForEach(m => m.IsNoNetWork = true);
			}
			catch (Exception)
			{
			}

			// id ごとの返事 (id の無い返事はバッチ全体の誤り)
			var replies = (reply as JArray ?? new JArray()).OfType<JObject>()
				.Where(item => item["id"] != null && item["id"].Type == JTokenType.Integer)
				.ToDictionary(item => (int)item["id"], item => (JToken)item);

			// Replies are looked up by id, so their order in the reply does not matter. A reply
			// whose id is missing or is not an integer, such as "3" instead of 3, leaves its
			// message unmatched.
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
						// A conversion exception marks this message as an SDK error and does not
						// stop the loop.
						m.Response = item.ToObject(m.Request.Params.GetResponseType(), JSONPersister.serializer) as ResponseBody;
					}
					catch (Exception)
					{
						m.IsSDKError = true;
					}
				}
				// Posted for every branch, including no network, so the callback has to read the
				// flags to tell the outcomes apart.
				Player.Post(() => m.doneRequest(m));
			}
		}
	}
} // namespace Dorroto.PriveFenClient.Sdk.Net
