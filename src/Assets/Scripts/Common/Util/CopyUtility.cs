using Dorroto.PriveFenClient.Sdk.Net;

/// <summary>
/// モデルの複製
/// </summary>
public static class CopyUtility {
	/// <summary>
	/// JSON を経由して中身ごと複製する
	/// </summary>
	public static T DeepCopy<T>(T source) {
		var persister = new JSONPersister();
		return (T)persister.Deserialize(persister.Serialize(source), typeof(T));
	}
}
