/*
 * Holds the BGM and effect volumes and the mute flag, and stores them in PlayerPrefs under three
 * keys.
 */
using UnityEngine;

/// <summary>
/// サウンド設定用クラス
/// </summary>
[System.Serializable]
public class SoundVolume : ScriptableObject
{
	// 保存用パラメーター
	private const string PREF_BGM = "bgm";
	private const string PREF_SE = "se";
	private const string PREF_MUTE = "mute";

	// 再生制御用パラメーター
	public bool mute = false;

	public float bgmVolume = 1.0f;
	public float seVolume = 1.0f;

	/// <summary>
	/// 設定の保存
	/// </summary>
	public void Save()
	{
		PlayerPrefs.SetFloat(PREF_BGM, bgmVolume);
		PlayerPrefs.SetFloat(PREF_SE, seVolume);
		// Mute is stored as an int, 1 or 0.
		PlayerPrefs.SetInt(PREF_MUTE, mute ? 1 : 0);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 設定の読み込み
	/// </summary>
	public void Load()
	{
		bgmVolume = PlayerPrefs.GetFloat(PREF_BGM, 1.0f);
		seVolume = PlayerPrefs.GetFloat(PREF_SE, 1.0f);
		// Missing keys give full volume and no mute. Any stored mute value above zero reads as
		// muted.
		mute = PlayerPrefs.GetInt(PREF_MUTE, 0) > 0;
	}
}
