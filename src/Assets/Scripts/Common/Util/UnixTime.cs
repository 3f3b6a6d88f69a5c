using System;

/// <summary>
/// UnixTime (秒) と DateTime (ローカル時刻) の変換
/// </summary>
public static class UnixTime {
	private static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static DateTime FromUnixTime(long unixTime) {
		return UNIX_EPOCH.AddSeconds(unixTime).ToLocalTime();
	}

	public static long ToUnixTime(DateTime dateTime) {
		return (long)(dateTime.ToUniversalTime() - UNIX_EPOCH).TotalSeconds;
	}

	/// <summary>
	/// 指定 UnixTime と現在の差 (秒、未来なら正)
	/// </summary>
	public static int CompereUnixTimeAndNow(long unixTime) {
		return (int)(unixTime - ToUnixTime(DateTime.Now));
	}

	public static bool IsSameDay(long unixTime1, long unixTime2) {
		return FromUnixTime(unixTime1).Date == FromUnixTime(unixTime2).Date;
	}
}
