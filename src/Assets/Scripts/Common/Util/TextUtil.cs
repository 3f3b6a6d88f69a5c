/// <summary>
/// リッチテキストの色付け
/// </summary>
public static class TextUtil {
	/// <summary>
	/// Example: TextColor(5, "#FFFFFF") gives &lt;color=#FFFFFF&gt;5&lt;/color&gt;; null text gives
	/// an empty tag pair.
	/// </summary>
	public static string TextColor(object text, string color) {
		return "<color=" + color + ">" + text + "</color>";
	}

	/// <summary>
	/// Each of these helpers fixes one hex color and passes it to TextColor.
	/// </summary>
	public static string TextWhite(object text) { return TextColor(text, "#FFFFFF"); }
	public static string TextBlack(object text) { return TextColor(text, "#000000"); }
	public static string TextRed(object text) { return TextColor(text, "#FF4B4B"); }
	public static string TextBlue(object text) { return TextColor(text, "#4BB4FF"); }
	public static string TextGreen(object text) { return TextColor(text, "#64DC64"); }
	/// <summary>
	/// With no argument it returns an empty yellow tag pair.
	/// </summary>
	public static string TextYellow(object text = null) { return TextColor(text, "#FFE650"); }
	public static string TextPurple(object text) { return TextColor(text, "#C882FF"); }
	/// <summary>
	/// The int and string overloads are extension methods, so 3.TextPink() works; both hand off to
	/// the object overload.
	/// </summary>
	public static string TextPink(this int text) { return TextPink((object)text); }
	public static string TextPink(this string text) { return TextPink((object)text); }
	public static string TextPink(object text) { return TextColor(text, "#FF78B4"); }

	/// <summary>
	/// 色番号の色で返す
	/// </summary>
	public static string TextWithColor(object text, Constants.TextColorNum color) {
		// WHITE and any value not listed fall back to white.
		switch (color) {
			case Constants.TextColorNum.YELLOW: return TextYellow(text);
			case Constants.TextColorNum.BLUE: return TextBlue(text);
			case Constants.TextColorNum.PURPLE: return TextPurple(text);
			default: return TextWhite(text);
		}
	}
}
