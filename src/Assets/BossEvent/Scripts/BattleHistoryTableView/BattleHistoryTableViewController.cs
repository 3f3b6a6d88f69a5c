/*
 * Fills a scrolling table with one row per battle record in DataManager.MultiplayRecordingResponse
 * when Start runs, then asks the base table to redraw. Each row's height is the base height plus a
 * fixed 8-unit margin.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto;
using Dorroto.PriveFenClient;
using Dorroto.PriveFenClient.Sdk.Model;

/// <summary>
/// 戦歴テーブルのController
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class BattleHistoryTableViewController : TableViewController<BattleHistoryItemData>
{
	/// <summary>
	/// data読み込み
	/// </summary>
	void LoadData()
	{
		// 一旦クリアしてから読み込む
		tableData.Clear();

		var sourceData = DataManager.MultiplayRecordingResponse.BattleRecordingList;
		foreach (var c in sourceData) {
			// A row counts as a win only when the record's subduing string equals entry 2 of
			// BATTLE_SUBDUING_NAME. Any other value shows as not won.
			tableData.Add(new BattleHistoryItemData() {
				pawnId = c.pawn.pawn_id.Value,
				requestPlayerName = c.is_encounter.Value ? "自ら遭遇" : string.Format ("{0}さんからの依頼", c.user_name),
				battleBossName = c.pawn.name,
				battleBossLevel = c.pawn.level.Value,
				battleParticipant = c.rescue_count.Value,
				battleDamage = c.damage.Value,
				battleContribution = c.contributions.Value,
				battleTime = c.end_at,
				isWin = c.subduing == Constants.BATTLE_SUBDUING_NAME [2]	// PLAYER_WIN
			});
		}

		// 表示内容の更新
		UpdateContents();
	}

	/// <summary>
	/// Cell縦方向の大きさ取得
	/// </summary>
	protected override float CellHeightAtIndex(int index)
	{
		// Adds a fixed gap to every row. For example, a base height of 100 gives 108.
		return base.CellHeightAtIndex (index) + 8f;
	}

	protected override void Awake()
	{
		base.Awake ();
	}

	protected override void Start()
	{
		base.Start ();
		// Loading runs after base.Start, so the base table has finished its setup before rows are
		// added and UpdateContents is called.
		LoadData ();
	}

	public void OnPressCell(BattleHistoryTableViewCell cell)
	{
	}
}
