/*
 * Shows the boss battle log as a scrolling table, newest first, when Start runs. Each SDK log
 * entry becomes one row with a short time string and a message. MakeLogText builds the message by
 * matching the entry's log type to a text template. CellHeightAtIndex then grows each row to fit
 * the taller of its two texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using Dorroto;
using Dorroto.PriveFenClient;
using Dorroto.PriveFenClient.Sdk.Model;

/// <summary>
/// 戦歴テーブルのController
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class BattleLogTableViewController : TableViewController<BattleLogItemData>
{
	/// <summary>
	/// data読み込み
	/// </summary>
	void LoadData()
	{
		// 一旦クリアしてから読み込む
		tableData.Clear();

		// The lookup result is only used here for the boss pawn id. That id names the boss in
		// enemy-attack messages.
		DorrotoGiftMultiplayLookupResultData lookupData = DataManager.MultiplayLookupResponse.result;
        // battlelogはserverの処理が追いつかないため、ソートしなくても新しいものを優先的に取得できない
        DorrotoGiftMultiplayBattleLogResultData sourceData = DataManager.MultiplayBattleLogResponse.result;
        System.Collections.Generic.List<Battlelog_TableJson> log = sourceData.battle_log;
        // Sorts by created_at, largest first, so the newest entries reach the top of the table.
        log=log.OrderByDescending(c => c.created_at.Value ).ToList();
        foreach (var data in log) {
			tableData.Add(new BattleLogItemData() {
				battleTime = data.time.Substring(data.time.Length - 8, 8),
				battleLog = MakeLogText(data.data, new CharaInfo(lookupData.pawn.id))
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
		float baseValue = base.CellHeightAtIndex (index);
		if (index >= 0 && index <= (tableData.Count - 1)) {
			// Both texts are measured in lines, and the taller one sets the height. Each line
			// beyond the first adds 27.7. For example, a 1-line time and a 3-line log give 3 - 1 =
			// 2, so the row is the base height plus 55.4.
			int timeLineCount = GetLinCount (tableData [index].battleTime);
			int logLineCount = GetLinCount (tableData [index].battleLog);
			int lineCount = Mathf.Max(timeLineCount, logLineCount) - 1;
			return baseValue + lineCount * 27.7f;
		}
		// An index outside the loaded rows falls back to the base height.
		return baseValue;
	}

	protected override void Awake()
	{
		base.Awake ();
	}

	protected override void Start()
	{
		base.Start ();
		LoadData ();
	}

	public void OnPressCell(BattleLogTableViewCell cell)
	{
	}

	/// <summary>
	/// SDKのログをアプリのログに変換する
	/// </summary>
	private string MakeLogText(Battlelog_DataJson data, CharaInfo boss)
	{
		// Each branch checks log_type against the name stored at that type's enum index, then
		// fills the text template at the same index. Attack entries also pass damage, and enemy
		// attacks use the boss's name instead of the entry's. A type that matches none of the
		// branches gives an empty message.
		if (data.log_type == Constants.BATTLE_LOG_NAME[(int)Constants.BATTLE_LOG_TYPE.RESCUE_INVITE])
		{
			return string.Format(Constants.BATTLE_LOG_TEXT[(int)Constants.BATTLE_LOG_TYPE.RESCUE_INVITE], data.name);
		}
		else if (data.log_type == Constants.BATTLE_LOG_NAME[(int)Constants.BATTLE_LOG_TYPE.RESCUE_PARTICIPATE])
		{
			return string.Format(Constants.BATTLE_LOG_TEXT[(int)Constants.BATTLE_LOG_TYPE.RESCUE_PARTICIPATE], data.name);
		}
		else if (data.log_type == Constants.BATTLE_LOG_NAME[(int)Constants.BATTLE_LOG_TYPE.PLAYER_ATTACK])
		{
			return string.Format(Constants.BATTLE_LOG_TEXT[(int)Constants.BATTLE_LOG_TYPE.PLAYER_ATTACK], data.name, data.damage);
		}
		else if (data.log_type == Constants.BATTLE_LOG_NAME[(int)Constants.BATTLE_LOG_TYPE.RESCUE_ATTACK])
		{
			return string.Format(Constants.BATTLE_LOG_TEXT[(int)Constants.BATTLE_LOG_TYPE.RESCUE_ATTACK], data.name, data.damage);
		}
		else if (data.log_type == Constants.BATTLE_LOG_NAME[(int)Constants.BATTLE_LOG_TYPE.ENEMY_ATTACK])
		{
			return string.Format(Constants.BATTLE_LOG_TEXT[(int)Constants.BATTLE_LOG_TYPE.ENEMY_ATTACK], boss.CharaName);
		}
		else if (data.log_type == Constants.BATTLE_LOG_NAME[(int)Constants.BATTLE_LOG_TYPE.RESCUE_WIN])
		{
			return string.Format(Constants.BATTLE_LOG_TEXT[(int)Constants.BATTLE_LOG_TYPE.RESCUE_WIN], data.name);
		}
		return string.Empty;
	}
}
