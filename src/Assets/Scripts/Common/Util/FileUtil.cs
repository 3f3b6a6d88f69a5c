/*
 * Saves and loads text or bytes at dir plus file name. Saving creates the directory first, and
 * loading returns null for a missing file.
 */
using System.IO;

/// <summary>
/// 端末へのファイル保存
/// </summary>
public static class FileUtil {
	public static void Save(string dir, string fileName, string text) {
		Directory.CreateDirectory(dir);
		// Overwrites any existing file; the text is written as UTF-8.
		File.WriteAllText(Path.Combine(dir, fileName), text);
	}

	/// <summary>
	/// ファイルがなければ null
	/// </summary>
	public static string Load(string dir, string fileName) {
		string path = Path.Combine(dir, fileName);
		return File.Exists(path) ? File.ReadAllText(path) : null;
	}

	public static void SaveBytes(string dir, string fileName, byte[] data) {
		Directory.CreateDirectory(dir);
		File.WriteAllBytes(Path.Combine(dir, fileName), data);
	}

	public static byte[] LoadBytes(string dir, string fileName) {
		string path = Path.Combine(dir, fileName);
		return File.Exists(path) ? File.ReadAllBytes(path) : null;
	}

	public static void Delete(string dir, string fileName) {
		// Deleting a missing file is not an error.
		File.Delete(Path.Combine(dir, fileName));
	}
}
