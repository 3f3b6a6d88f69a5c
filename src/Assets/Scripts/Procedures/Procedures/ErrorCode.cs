/// <summary>
/// サーバーのエラーコード (ErrorResponse.error.code)
/// </summary>
public enum ErrorCode
{
	// BP が足りない
	ERR_DORROTO_BATTLE_POINT_IS_NOT_ENOUGH = -32402,
	// レイドの遭遇が無い
	ERR_DORROTO_RAID_ENCOUNTER_IS_NOT_EXISTS = -32404,
	// ユーザーコードが見つからない
	ERR_DORROTO_USER_LOOKUP_CODE_NOT_FOUND = -32404,
}
