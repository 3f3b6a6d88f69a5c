// Stand-ins for parts of Stan's Assets' Android Native plug-in: SA_Singleton<T>, the push service
// GoogleCloudMessageService (no device, so no registration id) and the purchase record GooglePurchaseTemplate.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}
}

public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
	public string registrationId { get; private set; }
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public string originalJson;
	public string signature;
}
