/*
 * One reward row: two level labels, reward text and an acquired flag.
 */
using UnityEngine;

/// <summary>
/// ギガギフトバトル報酬一覧テーブルの表示に必要なデータ
/// </summary>
public class BattleRewardItemData : ItemDataBase
{
	public string battleLevel;
	public string battleLevel2;
	public string battleRewardInfo;
	public bool isAcquired;
}
