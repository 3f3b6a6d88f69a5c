/*
 * Builds the ranking table's rows from DataManager's ranking response for whichever tab the
 * ranking screen asks for. LoadData picks the total or friend list and rebuilds tableData along
 * with a parallel list of leader pawn ids. It then calls UpdateContents to redraw the cells.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(ScrollRect))]
public class RankingTableViewController : TableViewController<RankingItemData>
{
	[SerializeField]
	private Ranking ranking;

	private List<int?> pawnIdList = new List<int?>();

	public void LoadData(Ranking.RankingTabNum tab)
	{
		switch(tab){
		case Ranking.RankingTabNum.TOTAL:
			LoadTotalData ();
			break;
		case Ranking.RankingTabNum.FRIEND:
			LoadFriendData ();
			break;
		default:
			break;
		}
		UpdateContents();
	}

	protected override float CellHeightAtIndex(int index)
	{
		return base.CellHeightAtIndex(index);
	}

	protected override void Awake()
	{
		base.Awake();
	}
	
	protected override void Start()
	{
		base.Start();
	}

	public void OnPressCell(RankingTableViewCell cell)
	{
	}

	public void OnLongPressIcon(RankingTableViewCell cell)
	{
	}

    /// <summary>
    /// ランキングの総合リスト
    /// </summary>
    private void LoadTotalData(){
        // Both lists are cleared together and filled in step, so pawnIdList[i] is the leader of
        // tableData[i].
        tableData.Clear();
        pawnIdList.Clear();
        var TotalRankingList = DataManager.MultiplayRankingResponse.TotalRankingList;
        foreach (var rank in TotalRankingList){
            //ランクのデータがない場合リストを更新しない
            if(rank.leader == null){
                continue;
            }
            // Total rows use all_ranking; numeric fields are cast to int, and every row gets the
            // same RankingMax cap.
            tableData.Add(new RankingItemData{
                pawn = new CharaInfo(rank.leader.pawn_id),
                playerName = rank.name,
                playerLevel = (int)rank.leader.level,
                playerRanking = (int)rank.all_ranking,
                playerRank = (int)rank.rank,
                playerContribution = (int)rank.contribution,
				rankingMax = DataManager.MultiplayLookupResponse.RankingMax
            });
            pawnIdList.Add(rank.leader.pawn_id);
        }
    }

    /// <summary>
    /// 身内ランキングリスト
    /// </summary>
    private void LoadFriendData(){
        tableData.Clear();
        pawnIdList.Clear();
        var FriendRankingList = DataManager.MultiplayRankingResponse.FriendRankingList;
        foreach (var rank in FriendRankingList)
        {
            //ランクのデータがない場合リストを更新しない
            if(rank.leader == null){
                continue;
            }
            // Same row shape as the total list, except the rank shown is friend_ranking.
            tableData.Add(new RankingItemData{
                pawn = new CharaInfo(rank.leader.pawn_id),
                playerName = rank.name,
                playerLevel = (int)rank.leader.level,
                playerRanking = (int)rank.friend_ranking,
                playerRank = (int)rank.rank,
                playerContribution = (int)rank.contribution,
				rankingMax = DataManager.MultiplayLookupResponse.RankingMax
            });
            pawnIdList.Add(rank.leader.pawn_id);
        }
    }
}
