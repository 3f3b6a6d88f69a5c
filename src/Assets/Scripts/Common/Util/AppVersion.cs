using UnityEngine;

/// <summary>
/// アプリバージョン
/// </summary>
public static class AppVersion {
	public static string Now {
		get { return Application.version; }
	}
}
