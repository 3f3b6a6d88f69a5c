/*
 * Looks up descendants of a GameObject by name, never returning the object itself, and lists root
 * transforms of the scene. FindDeep returns the first match in GetComponentsInChildren order.
 * FindGameObject on a GameObject first tries a slash path under each descendant, then falls back
 * to FindDeep with inactive objects included.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// GameObject の検索
/// </summary>
public static class GameObjectHelper {
	/// <summary>
	/// 子孫から名前で探す (includeInactive が false なら非アクティブは除く)
	/// 既定は非アクティブも含む (呼び出し側は非表示にした子を名前で探して表示し直す)
	/// </summary>
	public static GameObject FindDeep(this GameObject self, string name, bool includeInactive = true) {
		foreach (Transform child in self.GetComponentsInChildren<Transform>(includeInactive)) {
			// Skipping self lets an object still find a child that shares its name.
			if (child.name == name && child.gameObject != self) {
				return child.gameObject;
			}
		}
		return null;
	}

	public static GameObject FindDeep(this Component self, string name, bool includeInactive = true) {
		return FindDeep(self.gameObject, name, includeInactive);
	}

	/// <summary>
	/// 子孫から名前で探す (非アクティブも含む)
	/// </summary>
	public static GameObject FindGameObject(this GameObject self, string name) {
		// "A/B/C" は子孫からのパス
		foreach (Transform child in self.GetComponentsInChildren<Transform>(true)) {
			// A name with a slash is tried as a relative path under every descendant, the object
			// itself included, and the first hit wins.
			if (name.Contains("/") && child.Find(name) != null) {
				return child.Find(name).gameObject;
			}
		}
		return FindDeep(self, name, true);
	}

	public static GameObject FindGameObject(this Component self, string name) {
		return FindDeep(self.gameObject, name, true);
	}

	/// <summary>
	/// 子孫から名前が一致するものを全て返す
	/// </summary>
	public static List<GameObject> GetChildren(this GameObject self, string name, bool includeInactive = false) {
		// Unlike FindDeep, this returns every match and leaves out inactive objects unless asked.
		return self.GetComponentsInChildren<Transform>(includeInactive)
			.Where(c => c.name == name && c.gameObject != self)
			.Select(c => c.gameObject).ToList();
	}

	/// <summary>
	/// 最上位の親を返す
	/// </summary>
	public static Transform GetRoot(Component self) {
		return self.transform.root;
	}

	/// <summary>
	/// シーンのルートオブジェクト一覧 (エンジンが返すアクティブなオブジェクトから)
	/// </summary>
	public static List<Transform> GetRootObjects(bool includeInactive) {
		return Object.FindObjectsOfType<Transform>()
			.Where(c => c.parent == null && (includeInactive || c.gameObject.activeSelf))
			.ToList();
	}
}
