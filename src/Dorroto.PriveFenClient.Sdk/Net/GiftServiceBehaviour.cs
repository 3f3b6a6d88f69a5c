/*
 * Lazily makes one component on a new GameObject kept across scene loads by DontDestroyOnLoad, and
 * each later read returns it.
 */
namespace Dorroto.PriveFenClient.Sdk.Net
{
	using UnityEngine;

	/// <summary>
	/// 通信 SDK の常駐オブジェクト (シーンをまたいで残る)
	/// </summary>
	public class GiftServiceBehaviour : MonoBehaviour
	{
		static GiftServiceBehaviour _instance;

		public static GiftServiceBehaviour instance
		{
			get
			{
				// Unity's overloaded == also reports a destroyed component as null, so a destroyed
				// instance is replaced by a fresh one.
				if (_instance == null)
				{
					var gameObject = new GameObject("GiftServiceBehaviour");
					DontDestroyOnLoad(gameObject);
					_instance = gameObject.AddComponent<GiftServiceBehaviour>();
				}
				return _instance;
			}
		}
	}
} // namespace Dorroto.PriveFenClient.Sdk.Net
