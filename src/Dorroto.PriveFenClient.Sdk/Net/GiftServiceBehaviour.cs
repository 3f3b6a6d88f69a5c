namespace Dorroto.PriveFenClient.Sdk.Net
{
	using UnityEngine;

	/// <summary>
	/// 受信した通信の結果をフレームの処理 (Update) で DoneRequest に返す。シーンをまたいで残る
	/// </summary>
	public class GiftServiceBehaviour : MonoBehaviour
	{
		static GiftServiceBehaviour _instance;

		public static GiftServiceBehaviour instance
		{
			get
			{
				if (_instance == null)
				{
					var gameObject = new GameObject("GiftServiceBehaviour");
					DontDestroyOnLoad(gameObject);
					_instance = gameObject.AddComponent<GiftServiceBehaviour>();
				}
				return _instance;
			}
		}

		void Update()
		{
			GiftService.CallDoneRequests();
		}
	}
} // namespace Dorroto.PriveFenClient.Sdk.Net
