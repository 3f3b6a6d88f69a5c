using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ログ出力 (Debug.Log に書き出し、画面表示用に直近のログを保持する)
/// </summary>
public static class GFTLog {
	private const int MAX_LOG_LINES = 100;
	private static readonly List<string> logLines = new List<string>();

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
	/// 直近のログを指定範囲に表示する
	/// </summary>
	public static void DrawLogWindow(Rect rect, bool reverse) {
		var lines = new List<string>(logLines);
		if (reverse) {
			lines.Reverse();
		}
		GUI.Label(rect, string.Join("\n", lines));
	}

	private static void Write(string level, object message, bool appendStackTrace) {
		string text = level + message;
		if (appendStackTrace) {
			text += "\n" + System.Environment.StackTrace;
		}
		logLines.Add(text);
		if (logLines.Count > MAX_LOG_LINES) {
			logLines.RemoveAt(0);
		}
		Debug.Log(text);
	}
}
