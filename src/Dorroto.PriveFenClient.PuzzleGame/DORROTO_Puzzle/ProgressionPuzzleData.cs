/*
 * Persists the in-progress puzzle battle across sessions. Save converts this object to
 * SerializableProgressionPuzzleData, serializes it with BinaryFormatter, encrypts it with AESUtil
 * and writes it under the temporary cache path with a fresh GUID as file name, remembered in
 * PlayerPrefs under a fixed key. Load, Exist and Delete all find the file through that PlayerPrefs
 * entry, so an empty entry means no saved data.
 */
namespace Dorroto.PriveFenClient.PuzzleGame {
	using System;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.IO;

	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.EventSystems;

	[Serializable]
	public class ProgressionPuzzleData : ScriptableObject {
		/// <summary>设置键，用于保存到本地</summary>
		private const string fileKey = "ppdsco";
		// ─────────────────────────────────────────────
		/// <summary>再挑战か</summary>
		public bool restart;
		/// <summary>デフォルトのパーティNO</summary>
		public int defaultPartyNo;
		/// <summary>自分側パーティー情報</summary>
		public AllyTeamData allyTeamData;
		/// <summary>エネミーパーティ情報</summary>
		public EnemyAllData enemyAllData;
		/// <summary>helper status</summary>
		public string helperUserCode;
		/// <summary>puzzle data</summary>
		public PuzzleData puzzleData;

		/// <summary>面数</summary>
		public Constants.BattleNum battleType;
		/// <summary>quest key</summary>
		public string questKey;
		/// <summary>選択した章の番号（０オリジン）</summary>
		public int selectedChapterNo;
		/// <summary>選択したエピソードの番号（０オリジン）</summary>
		public int selectedEpisodeNo;
		/// <summary>選択した中ボスの番号（０オリジン）</summary>
		public int selectedStageNo;
		/// <summary>選択したレベルの番号</summary>
		public int selectedLevelIndex;
		/// <summary>獲得したゴールド量</summary>
		public int acquiredGold;
		/// <summary>獲得したアイテム数</summary>
		public int acquiredItem;

		//  ─────────────────────────────────────────────

		/// <summary>SerializableProgressionPuzzleDataを装って暗号化してロカールに保存する</summary>
		public void Save() {
			// Deleting first removes the previous save file and clears its stored name, so an
			// older file is not left behind.
			Delete();
			// Each save gets a new GUID name, stored and flushed with PlayerPrefs.Save before the
			// file is written, so Load looks for this name.
			var keyString = System.Guid.NewGuid().ToString();
			PlayerPrefs.SetString(fileKey, keyString);
			PlayerPrefs.Save();
			GFTLog.D("GFT Save fileName:" + keyString, true);
			var dir = Dir;
			// ファイル名はkeyString
			byte[] bytes;
			using (MemoryStream stream = new MemoryStream()) {
				BinaryFormatter formatter = new BinaryFormatter();
				//  ProgressionPuzzleDataをSerializableProgressionPuzzleDataの形に直してから保存.
				formatter.Serialize(stream, SerializableProgressionPuzzleData.ConvertTo(this));
				bytes = stream.ToArray();
			}
			// The serialized bytes are encrypted before they reach the file; Load decrypts before
			// deserializing.
			var encodedData = AESUtil.Encryipt(bytes);
			FileUtil.SaveBytes(dir, keyString, encodedData);
			GFTLog.D("GFT Save", true);
		}

		/// <summary>ロカールから暗号化したファイルを読み込んで複号化するクラスのメソッド</summary>
		public void Load() {
			var keyString = PlayerPrefs.GetString(fileKey, string.Empty);
			// No stored name means nothing was saved or Delete ran; the fields keep their current
			// values.
			if (string.IsNullOrEmpty(keyString)) {
				GFTLog.D("GFT LoadfileName Empty", true);
				return;
			}
			GFTLog.D("GFT Load fileName:" + keyString, true);

			// If a name is stored but the file is gone, nothing is loaded and the fields stay as
			// they are.
			if (Exist()) {
				var dir = Dir;
				// ファイル名はkeyString
				var encodeddata = FileUtil.LoadBytes(dir, keyString);
				var data = AESUtil.Decrypt(encodeddata);
				SerializableProgressionPuzzleData loadData;
				using (MemoryStream stream = new MemoryStream(data)) {
					BinaryFormatter formatter = new BinaryFormatter();
					loadData = formatter.Deserialize(stream) as SerializableProgressionPuzzleData;
				}
				//  SerializableProgressionPuzzleDataの形からProgressionPuzzleDataクラスに直して値を保存、復元する。
				var tempData = SerializableProgressionPuzzleData.ConvertFrom(loadData);
				// Values are copied one by one into this instance, so code already holding it sees
				// the loaded state.
				defaultPartyNo = tempData.defaultPartyNo;
				allyTeamData = tempData.allyTeamData;
				enemyAllData = tempData.enemyAllData;
				helperUserCode = tempData.helperUserCode;
				puzzleData = tempData.puzzleData;
				battleType = tempData.battleType;
				questKey = tempData.questKey;
				selectedChapterNo = tempData.selectedChapterNo;
				selectedEpisodeNo = tempData.selectedEpisodeNo;
				selectedStageNo = tempData.selectedStageNo;
				selectedLevelIndex = tempData.selectedLevelIndex;
				acquiredGold = tempData.acquiredGold;
				acquiredItem = tempData.acquiredItem;

				// ConvertFrom yields a Unity object, destroyed here once its values have been
				// copied.
				UnityEngine.Object.Destroy(tempData);
			}
		}

		/// <summary>保存したファイルが存在するかを取得する</summary>
		public bool Exist() {
			// ファイル名をPlayerPrefsから取得
			var keyString = PlayerPrefs.GetString(fileKey, string.Empty);
			if (string.IsNullOrEmpty(keyString)) {
				return false;
			}
			var dir = Dir;
			// The path is the cache directory plus the stored name, the same place Save writes to.
			var file = new FileInfo(dir + "/" + keyString);
			return file.Exists;
		}

		/// <summary>保存したファイルを削除する</summary>
		public void Delete() {
			// ファイル名をPlayerPrefsから取得
			var keyString = PlayerPrefs.GetString(fileKey, string.Empty);
			if (string.IsNullOrEmpty(keyString)) {
				return;
			}
			var dir = Dir;
			// ファイル名はkeyString
			FileUtil.Delete(dir, keyString);
			// The stored name is cleared and flushed, so Exist and Load report no save afterwards.
			PlayerPrefs.SetString(fileKey, string.Empty);
			PlayerPrefs.Save();
		}

		/// <summary>保存したディレクトリを取得する</summary>
		private static string Dir { get { return Application.temporaryCachePath; } }
	}
}
