/*
 * Fills one table row of up to five character icons from a SelectCharaItemData, and forwards taps
 * and long presses on an icon to the owning table controller. Each icon's configuration depends on
 * DataManager.CharaType; in edit mode it also gets a remaining-cost figure so the icon can be
 * checked against the party cost.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectCharaTableViewCell : TableViewCell<SelectCharaItemData>
{
	/// <summary>
	/// Holds one slot per column; UpdateContent indexes it up to MAX_ROW_NUM, so it needs at least
	/// five entries.
	/// </summary>
	[SerializeField] List<GameObject> charas;

	[SerializeField] SelectCharaTableViewController tableView;
	
	
	private SelectCharaItemData selectCharaItemData;
	
	private static readonly int MAX_ROW_NUM = 5;
	
	
	public override void UpdateContent(SelectCharaItemData itemData)
	{
		// Cells are reused, so all five icons are re-enabled before filling, undoing any hiding
		// left from a previous row.
		for(int i=0; i<MAX_ROW_NUM; i++) {
			GameObjectHelper.FindDeep(charas[i], "CharaIcon", true).SetActive(true);
		}
		
		int roopNum = 0;
		// The list must hold at most MAX_ROW_NUM entries, which the controller's rows of five
		// keep; roopNum is the column of the current icon.
		foreach(var chara in itemData.selectCharaInfoList)
		{
			var charaIconInfo = new CharaIconInfo();
			charaIconInfo.sort = DataManager.SortType;
			
			//キャラクター選択の場合
			if (DataManager.CharaType == Constants.CharaNum.EDIT) {
				// Dummy pawns are checked with id -1 instead of a UserPawn id; the same split
				// repeats in every mode.
				if (chara.IsDummyPawn) {
					charaIconInfo.party = DataManager.CheckPartyMemberWithPawn(-1);
				}
				else {
					charaIconInfo.party = DataManager.CheckPartyMemberWithPawn(chara.UserPawn.id);
				}
				charaIconInfo.usePartyCheck = false;
				charaIconInfo.useFavoriteCheck = false;
				charaIconInfo.useCostCheck = true;
				// Only edit mode turns on the cost check and supplies the remaining cost.
				charaIconInfo.remainCosts = this.CalcRemainCost();
			}
			//育成の場合
			else if (DataManager.CharaType == Constants.CharaNum.STRENGTHEN) {
				if (chara.IsDummyPawn) {
					charaIconInfo.party = DataManager.CheckPartyMemberWithPawn(-1);
				}
				else {
					charaIconInfo.party = DataManager.CheckPartyMemberWithPawn(chara.UserPawn.id);
				}
				charaIconInfo.useFavoriteCheck = false;
			}
			//進化の場合
			else if (DataManager.CharaType == Constants.CharaNum.EVOLUTION) {
				if (chara.IsDummyPawn) {
					charaIconInfo.party = DataManager.CheckPartyMemberWithPawn(-1);
				}
				else {
					charaIconInfo.party = DataManager.CheckPartyMemberWithPawn(chara.UserPawn.id);
				}
				//表示	
				charaIconInfo.useEvolutionCheck = true;
				charaIconInfo.useFavoriteCheck = false;
			}
			//詳細の場合
			else if (DataManager.CharaType == Constants.CharaNum.LIST) {
				if (chara.IsDummyPawn) {
					charaIconInfo.party = DataManager.CheckPartyMemberWithPawn(-1);
				}
				else {
					charaIconInfo.party = DataManager.CheckPartyMemberWithPawn(chara.UserPawn.id);
				}
			}
			
			GameObjectHelper.FindDeep(charas[roopNum], "CharaIcon", true).
				GetComponent<CharaIcon>().SetInfo(chara, charaIconInfo);
			
			roopNum++;
		}	// foreach
		
		//使わないiconは非表示
		for(int i=roopNum; i<MAX_ROW_NUM; i++) {
			GameObjectHelper.FindDeep(charas[i], "CharaIcon", true).SetActive(false);
		}
		
		// Kept so the click handlers can map a column back to its CharaInfo.
		this.selectCharaItemData = itemData;

	}
	
	
	public void OnClickedCharaIcon(int column)
	{
		if(tableView != null) {
			// column must be below the row's entry count; hidden icons have no entry.
			tableView.OnPressCell(selectCharaItemData.selectCharaInfoList[column]);
		}
	}
	
	
	public void OnLongClickedCharaIcon(int column)
	{
		if(tableView != null) {
			tableView.OnLongPressCell(selectCharaItemData.selectCharaInfoList[column]);
		}
	}
	
	/// <summary>
	/// コストを調べて残りを返す
	/// </summary>
	int CalcRemainCost(){
		// Free cost is the capacity minus the party's total, plus the selected pawn's cost,
		// because in edit mode that member is the one swapped out. For example, capacity 100,
		// party 80 and selected 15 give 35.
		int result = DataManager.UserLookupResponse.CostCapacityMax - DataManager.DefaultPartyInfo.TotalCosts;
		if( DataManager.Select_Pawn.ExistCharaData )
		{
		    result += DataManager.Select_Pawn.Cost ;
		}
		
		return result;
	}
}
