/*
 * Shows one of three reward lists for the boss event: defeat rewards, contribution rewards or
 * ranking rewards. Unlike the other tables, it loads nothing in Start, so the caller must call
 * LoadData with a tab. Each loader clears the table and rebuilds rows from
 * DataManager.MultiplayBattleRewardResponse. LoadData then calls UpdateContents, and row heights
 * follow the taller of the level and reward texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using Dorroto;
using Dorroto.PriveFenClient;
using Dorroto.PriveFenClient.Sdk.Model;

/// <summary>
/// ボス討伐報酬一覧テーブルのController
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class BattleRewardTableViewController : TableViewController<BattleRewardItemData>{

	/// <summary>
	/// data読み込み
	/// </summary>
	public void LoadData(BattleReward.RewardTabNum tab)
	{
		// An unknown tab runs no loader, so the rows already loaded stay in the table.
		// UpdateContents is still called afterwards.
		switch (tab) {
		case BattleReward.RewardTabNum.VICTORY:		// ギガギフトバトル報酬一覧(討伐)
			LoadVictoryData ();
			break;
		case BattleReward.RewardTabNum.CONTRIBUTION:	// ギガギフトバトル報酬一覧(貢献度)
			LoadContributionData ();
			break;
		case BattleReward.RewardTabNum.RANKING:			// ギガギフトバトル報酬一覧(ランキング)
			LoadRankingData ();
			break;
		default:
			break;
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
			// Height is the base plus 27.7 for each line beyond the first, counted on the taller
			// of the two texts. For example, a 1-line level with a 2-line reward adds 27.7.
			int levelLineCount = GetLinCount (tableData [index].battleLevel);
			int rewardLineCount = GetLinCount (tableData [index].battleRewardInfo);
			int lineCount = Mathf.Max(levelLineCount, rewardLineCount) - 1;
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
	}

	public void OnPressCell(BattleRewardTableViewCell cell)
	{
	}

	/// <summary>
	/// 討伐データ読み込み
	/// </summary>
	void LoadVictoryData()
	{
		// 一旦クリアしてから読み込む
		tableData.Clear();

		DorrotoGiftMultiplayBattleRewardResultData sourceData = DataManager.MultiplayBattleRewardResponse.result;
		List<BattleReward_Attack> dataList = sourceData.attack;
		foreach (var data in dataList) {
			// Defeat rows show the level with an "Lv" prefix, and the acquired flag comes from
			// is_take.
			tableData.Add(new BattleRewardItemData(){
				battleLevel = string.Format("Lv{0}", data.level),
				battleLevel2 = string.Empty,
				battleRewardInfo = TextUtil.TextBlue(data.name),
				isAcquired = data.is_take.Value
			});
		}
	}

	/// <summary>
	/// 獲得貢献度データ読み込み
	/// </summary>
	void LoadContributionData()
	{
		// 一旦クリアしてから読み込む
		tableData.Clear();

		DorrotoGiftMultiplayBattleRewardResultData sourceData = DataManager.MultiplayBattleRewardResponse.result;
		List<BattleReward_Contributions> dataList = sourceData.contributions;
		foreach (var data in dataList) {
			// Contribution rows show the level as a plain number, unlike defeat rows.
			tableData.Add(new BattleRewardItemData(){
				battleLevel = data.level.ToString(),
				battleLevel2 = string.Empty,
				battleRewardInfo = TextUtil.TextBlue(data.name),
				isAcquired = data.is_take.Value
			});
		}
	}

	/// <summary>
	/// ランキングデータ読み込み
	/// </summary>
	void LoadRankingData()
	{
		// 一旦クリアしてから読み込む
		tableData.Clear();

		DorrotoGiftMultiplayBattleRewardResultData sourceData = DataManager.MultiplayBattleRewardResponse.result;
		List<BattleReward_Ranking> dataList = sourceData.ranking;
		foreach (var data in dataList) {
			// Ranking rows split the range across two texts. For example, minimum 101 and maximum
			// 500 give "101位 〜" followed by a line with "500位". A maximum above 5000 leaves the
			// second line blank, which shows the range as open-ended. Ranking rows are never
			// marked as acquired.
			tableData.Add(new BattleRewardItemData(){
				battleLevel = string.Format("{0}位 〜\n", data.minimum),
                battleLevel2 = string.Format("\n{0}", (data.maximum != null && data.maximum > 5000) ? string.Empty : data.maximum + "位"),
                battleRewardInfo = TextUtil.TextBlue(data.name),
				isAcquired = false
			});
		}
	}
}
