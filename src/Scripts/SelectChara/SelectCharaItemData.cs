/*
 * Holds the character infos that make up one table row.
 */
using System.Collections.Generic;

/// <summary>
/// キャラ選択テーブルの1行分のデータ
/// </summary>
public class SelectCharaItemData
{
	public List<CharaInfo> selectCharaInfoList;
}
