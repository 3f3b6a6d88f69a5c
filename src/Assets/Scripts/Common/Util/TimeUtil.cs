using System;

/// <summary>
/// 時間の表示文字列
/// </summary>
public static class TimeUtil {
	/// <summary>
	/// UnixTime を日時の文字列にする (withTime が false なら日付まで)
	/// </summary>
	public static string ConvertUnixTimeToString(long? unixTime, bool withTime = true) {
		DateTime date = UnixTime.FromUnixTime(unixTime.GetValueOrDefault());
		return date.ToString(withTime ? "yyyy/MM/dd HH:mm" : "yyyy/MM/dd");
	}

	/// <summary>
	/// 秒数を「d日h時間m分」にする
	/// </summary>
	public static string SecondsValueToDHMString(long? seconds) {
		long value = Math.Max(seconds.GetValueOrDefault(), 0);
		long days = value / 86400;
		long hours = value % 86400 / 3600;
		long minutes = value % 3600 / 60;
		if (days > 0) {
			return string.Format("{0}日{1}時間{2}分", days, hours, minutes);
		}
		if (hours > 0) {
			return string.Format("{0}時間{1}分", hours, minutes);
		}
		return string.Format("{0}分", minutes);
	}

	/// <summary>
	/// 秒数を「h:mm:ss」にする (isSeconds が false なら UnixTime として現在からの残り時間)
	/// </summary>
	public static string SecondsValueToHMSString(long value, bool isSeconds) {
		long seconds = Math.Max(isSeconds ? value : value - UnixTime.ToUnixTime(DateTime.Now), 0);
		return string.Format("{0}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
	}

	/// <summary>
	/// 指定 UnixTime までの残り時間
	/// </summary>
	public static string SecondsValueAfterDHMStringFromNow(long? unixTime) {
		return SecondsValueToDHMString(unixTime.GetValueOrDefault() - UnixTime.ToUnixTime(DateTime.Now));
	}

	/// <summary>
	/// 指定 UnixTime からの経過時間 (「～前」)
	/// </summary>
	public static string SecondsValueBeforeDHMStringFromNow(long? unixTime) {
		return SecondsValueToDHMString(UnixTime.ToUnixTime(DateTime.Now) - unixTime.GetValueOrDefault()) + "前";
	}
}
