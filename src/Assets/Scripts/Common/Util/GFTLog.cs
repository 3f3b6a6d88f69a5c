/*
 * Builds one line from a level prefix, an optional tag and the message, optionally followed by the
 * current stack trace. It writes that line through Debug.Log whatever the level.
 */
using UnityEngine;

/// <summary>
/// ログ出力 (Debug.Log に書き出す)
/// </summary>
public static class GFTLog {
	public static void D(object message, bool appendStackTrace = false) {
		Write("[D] ", message, appendStackTrace);
	}

	public static void D(string tag, string message, bool appendStackTrace = false) {
		Write("[D] " + tag + " ", message, appendStackTrace);
	}

	public static void I(object message, bool appendStackTrace = false) {
		Write("[I] ", message, appendStackTrace);
	}

	public static void W(object message, bool appendStackTrace = false) {
		Write("[W] ", message, appendStackTrace);
	}

	public static void E(object message, bool appendStackTrace = false) {
		Write("[E] ", message, appendStackTrace);
	}

	/// <summary>
	/// ログ表示ウィンドウ (画面描画の無い環境では描かない)
	/// </summary>
	public static void DrawLogWindow(Rect rect, bool reverse) {
	}

	private static void Write(string level, object message, bool appendStackTrace) {
		// Example: D("x") logs "[D] x", D("Net", "x") logs "[D] Net x", and a null message leaves
		// only the prefix.
		string text = level + message;
		if (appendStackTrace) {
			text += "\n" + System.Environment.StackTrace;
		}
		Debug.Log(text);
	}
}
