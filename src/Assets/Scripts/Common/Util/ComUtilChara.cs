/// <summary>
/// 共通処理 (キャラ・アイテム表示)
/// </summary>
public static partial class ComUtil {
	public static void SetCharaIcon(CharaIcon icon, int pawnId) {
		icon.SetInfo(new CharaInfo((int?)pawnId), new CharaIconInfo());
	}

	/// <summary>
	/// アイテム名 (キャラはキャラ名)
	/// </summary>
	public static string MakeItemTitleText(Constants.PresentTypeNum type, Constants.TextColorNum color, int itemId) {
		// Characters take their name from CharaInfo; other types read PresentTitleResDictonary,
		// which lists every PresentTypeNum.
		string title = type == Constants.PresentTypeNum.CHARA
			? new CharaInfo((int?)itemId).CharaName
			: Constants.PresentTitleResDictonary[type];
		return TextUtil.TextWithColor(title, color);
	}

	/// <summary>
	/// アイテム数 (キャラは体数)
	/// </summary>
	public static string MakeItemCountText(Constants.PresentTypeNum type, Constants.TextColorNum color, int amount, int itemId) {
		// Example: CHARA with 2 gives 2体 and any other type gives ×2, both wrapped in the color's
		// tag.
		return TextUtil.TextWithColor(string.Format(type == Constants.PresentTypeNum.CHARA ? "{0}体" : "×{0}", amount), color);
	}
}
