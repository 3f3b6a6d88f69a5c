/*
 * Keeps downloaded textures in memory under the file-name part of their URL, so URLs ending in the
 * same name share one entry. GetSprite wraps the cached texture in a centered full-size sprite, or
 * uses a new texture of the requested size when none is usable.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ダウンロード画像のキャッシュ (画像は空のスプライト)
/// </summary>
public static class DLImage {
	private static readonly Dictionary<string, Texture2D> cache = new Dictionary<string, Texture2D>();

	/// <summary>
	/// ダウンロードした画像をファイル名で保持する
	/// </summary>
	public static void CacheImage(Texture2D texture, string url) {
		cache[ComUtil.FilenameWithUrl(url)] = texture;
	}

	public static bool IsCached(string filename) {
		return cache.ContainsKey(filename);
	}

	/// <summary>
	/// キャッシュ画像からスプライトを作る (未取得なら空の画像)
	/// </summary>
	public static Sprite GetSprite(string filename, int width, int height) {
		Texture2D texture;
		if (!cache.TryGetValue(filename ?? string.Empty, out texture) || texture == null) {
			texture = new Texture2D(width, height);
		}
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}

	public static void ReleaseImage(string url) {
		cache.Remove(ComUtil.FilenameWithUrl(url));
	}

	public static void ReleaseImage(Texture texture) {
		// Loops over a copy because removing entries while enumerating the live dictionary throws.
		foreach (var pair in new Dictionary<string, Texture2D>(cache)) {
			if (pair.Value == texture) {
				cache.Remove(pair.Key);
			}
		}
	}
}
