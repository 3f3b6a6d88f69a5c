/*
 * Stateless helpers for UI and data code. Badge, button and color helpers act on a GameObject and
 * all its children, inactive ones included; FilenameWithUrl gives the key DLImage caches images
 * under.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 共通処理
/// </summary>
public static partial class ComUtil {
	/// <summary>
	/// シーン読み込み
	/// </summary>
	public static void SceneLoad(string sceneName) {
		SceneManager.LoadScene(sceneName);
	}

	/// <summary>
	/// バッジ表示 (0件・空文字は非表示)
	/// </summary>
	public static void BadgeDisplay(GameObject badge, int count) {
		// Example: 3 gives "3" and shows the badge; 0 or -2 give an empty string and hide it.
		BadgeDisplay(badge, count > 0 ? count.ToString() : string.Empty);
	}

	public static void BadgeDisplay(GameObject badge, string text) {
		// The label text is still written when the badge is hidden.
		badge.SetActive(!string.IsNullOrEmpty(text));
		var label = badge.GetComponentInChildren<Text>(true);
		if (label != null) {
			label.text = text;
		}
	}

	/// <summary>
	/// URL のファイル名部分 (ダウンロード画像のキャッシュ名)
	/// </summary>
	public static string FilenameWithUrl(string url = null) {
		if (string.IsNullOrEmpty(url)) {
			return string.Empty;
		}
		// Example: "a/b/c.png" gives "c.png"; with no slash LastIndexOf returns -1, so the whole
		// string comes back.
		return url.Substring(url.LastIndexOf('/') + 1);
	}

	/// <summary>
	/// URL の画像がキャッシュ済みか
	/// </summary>
	public static bool IsExistFileWithUrl(string url) {
		return DLImage.IsCached(FilenameWithUrl(url));
	}

	public static bool IsEmptyString(string text) {
		return string.IsNullOrEmpty(text);
	}

	public static int Clamp(int value, int min, int max) {
		return Math.Min(Math.Max(value, min), max);
	}

	public static int ClampMin(int value, int min) {
		return Math.Max(value, min);
	}

	public static void Swap<T>(List<T> list, int index1, int index2) {
		T tmp = list[index1];
		list[index1] = list[index2];
		list[index2] = tmp;
	}

	/// <summary>
	/// 順位表示 ("{順位}位/{全体}人"、順位なしは "-")
	/// </summary>
	public static string MakeRankingText(int? rank, int? max) {
		// Example: rank 5 and max 20 give 5位/20人, rank 5 with no max gives 5位, and a null, zero or
		// negative rank gives -.
		if (!rank.HasValue || rank.Value <= 0) {
			return "-";
		}
		return max.HasValue ? string.Format("{0}位/{1}人", rank.Value, max.Value) : string.Format("{0}位", rank.Value);
	}

	/// <summary>
	/// ボタンと子の Text の有効状態をまとめて切り替える
	/// </summary>
	public static void ButtonInteractableWithText(this Button button, bool interactable, string textName = null) {
		button.interactable = interactable;
		foreach (var text in button.GetComponentsInChildren<Text>(true)) {
			// A null textName affects every Text; otherwise it affects only those with that exact
			// name.
			if (textName == null || text.name == textName) {
				var color = text.color;
				color.a = interactable ? 1.0f : 0.5f;
				text.color = color;
			}
		}
	}

	/// <summary>
	/// ボタンと子の Text・矢印画像の有効状態をまとめて切り替える
	/// </summary>
	public static void ButtonInteractableWithTextAndArrow(this Button button, bool interactable) {
		// GetComponentsInChildren includes the button's own object, so an Image on the button
		// itself is dimmed too.
		ButtonInteractableWithText(button, interactable);
		foreach (var image in button.GetComponentsInChildren<Image>(true)) {
			var color = image.color;
			color.a = interactable ? 1.0f : 0.5f;
			image.color = color;
		}
	}

	/// <summary>
	/// 子を含む全ての Graphic の色を変える
	/// </summary>
	public static void ChangeColorOfAllObject(GameObject obj, Color color) {
		foreach (var graphic in obj.GetComponentsInChildren<Graphic>(true)) {
			graphic.color = color;
		}
	}

	/// <summary>
	/// アイテムのアイコン画像を設定する
	/// </summary>
	public static void SetItemIcon(Image image, Constants.PresentTypeNum type, int itemId) {
		// Example: GOLD loads Textures/Common/item_gold; Resources.Load gives null when no such
		// sprite exists.
		image.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "item_" + type.ToString().ToLower());
	}

	/// <summary>
	/// JSON の数値 (long, double など) を int にする
	/// </summary>
	public static int NumberFromObject(object obj) {
		// Convert.ToInt32 rounds doubles to the nearest even integer on ties, gives 0 for null and
		// throws OverflowException outside the int range.
		return Convert.ToInt32(obj);
	}
}
