/// <summary>
/// 戦歴テーブルの表示に必要なデータ
/// </summary>
public class BattleLogItemData : ItemDataBase
{
	/// <summary>
	/// Both strings are shown exactly as given, with no formatting added.
	/// </summary>
	public string battleTime;
	public string battleLog;
}
