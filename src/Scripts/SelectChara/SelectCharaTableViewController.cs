/*
 * Builds the rows for the character selection table and turns a tap or long press on a character
 * into DataManager changes before moving to the next screen. LoadData sorts the user's pawns and
 * packs them five to a row; in edit mode a release entry can come first. OnPressCell and
 * OnLongPressCell are reached through SelectCharaTableViewCell, which passes the CharaInfo of the
 * pressed column.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

[RequireComponent(typeof(ScrollRect))]
public class SelectCharaTableViewController : TableViewController<SelectCharaItemData>
{
	[SerializeField] SelectChara selectChara;
	
	
	// 1行あたりのキャラ数
	private static readonly int ROW_NUM = 5;
	
    
	public void LoadData()
    {
        // The old list is cleared and then replaced by a new one.
        tableData.Clear();
	    tableData = new List<SelectCharaItemData>();
        
		DataManager.SortUserPawn();
		
		var pawnList = DataManager.UserPawnFindByUserResponse.UserPawnList;	
		
		SelectCharaItemData itemData = null;
		
		//エディットの場合
		if (DataManager.CharaType == Constants.CharaNum.EDIT )
		{
			//セレクトキャラがある場合で、それが表示するのにふさわしい場合
			if ( DataManager.Select_Pawn.ExistCharaData 
				&& DataManager.DefaultPartyInfo.IsLeaderPawn(DataManager.Select_Pawn.UserPawn.id) == false) 
			{
				//解除キャラのデータ
				var releaseInfo = new CharaInfo();
				// In edit mode, with a selected pawn that is not the party leader, this dummy
				// release entry takes the first slot of the first row, so that row holds it plus
				// four pawns.
				releaseInfo.SetDummyId(Constants.DummyPawnNum.RELEASE);
	
				//着地点を作る
				itemData = new SelectCharaItemData();
				itemData.selectCharaInfoList = new List<CharaInfo>();
				itemData.selectCharaInfoList.Add(releaseInfo);
			}		
		}
		
		
		// A row is closed when it reaches five entries or at the last pawn, so 12 pawns plus the
		// release entry give rows of 5, 5 and 3. With an empty pawn list, no row is added, not
		// even one holding the release entry.
		for(int i=0;i<pawnList.Count;i++)
		{
			if(itemData == null) {
				itemData = new SelectCharaItemData();
				itemData.selectCharaInfoList = new List<CharaInfo>();
			}
			
			itemData.selectCharaInfoList.Add(new CharaInfo(pawnList[i]));
			if (itemData.selectCharaInfoList.Count == ROW_NUM || i == pawnList.Count-1) {
				tableData.Add(itemData);
				itemData = null;
			}
		}
		
		

        UpdateContents();
    }
	
	protected override float CellHeightAtIndex(int index){
		// Each row is 8 units taller than the base height.
		return base.CellHeightAtIndex(index)+8f;
	}
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	protected override void Start()
	{
		base.Start();
	}
	
	/// <summary>
	/// [Event]キャラを押して、選択したとき。
	/// </summary>		
	public void OnPressCell(CharaInfo info){
		// In edit mode, the release entry removes the selected member from the party. Any other
		// pawn is added when nothing is selected, or swapped in for the selected one, after which
		// the selection is popped.
		if (DataManager.CharaType == Constants.CharaNum.EDIT) {
			//解除を押したとき
			if (info.IsDummyPawn) {
				DataManager.DefaultPartyInfo.DeleteMember(DataManager.Select_Pawn);
				DataManager.PopSelectPawn();
			}
			else {
				//キャラクターが選択されていないとき
				if (DataManager.Select_Pawn.ExistCharaData == false) {
					DataManager.DefaultPartyInfo.AddMember(info);
				}
				else {	//キャラクターが選択されているとき
					DataManager.DefaultPartyInfo.ChangeMember(DataManager.Select_Pawn, info);
					DataManager.PopSelectPawn();
				}
			}
		}
		//育成キャラのとき
		else if (DataManager.CharaType == Constants.CharaNum.STRENGTHEN) {
			//エレメントに含まれていたら、解除する
			bool isInclude = DataManager.SelectMaterialCharaList.Any(
				c => (c.UserPawn.id == info.UserPawn.id));
			// A pawn chosen here is first removed from the material list if present, so it is not
			// held both as the selection and as a material.
			if (isInclude) {
				var first = DataManager.SelectMaterialCharaList.Where(
					c => (c.UserPawn.id == info.UserPawn.id)).First();
				DataManager.SelectMaterialCharaList.Remove(first);
			}
			
			DataManager.PushSelectPawn(info);
		}
		//進化キャラのとき
		else if (DataManager.CharaType == Constants.CharaNum.EVOLUTION) {
			//先に進化キャラを選択していたら、解除する
			DataManager.PopSelectPawn();
			
			// The preceding PopSelectPawn drops any earlier evolution pick, so this push replaces
			// it rather than adding to it.
			DataManager.PushSelectPawn(info);
		}
		else {
			DataManager.PushSelectPawn(info);
		}
		
		//次の画面へ
		if(selectChara != null) {
			selectChara.StartNextScene();
		}
		
		// Dummy entries are logged by their dummy ID instead of a UserPawn id.
		if (info.IsDummyPawn) {
			GFTLog.D ("OnPressCell = " + (int)info.DummyPawnID);
		}
		else {
			GFTLog.D ("OnPressCell = " + info.UserPawn.id);
		}
	}
	
	
	/// <summary>
	/// [Event]キャラを押して、長押ししたとき。
	/// </summary>	
	public void OnLongPressCell(CharaInfo pawn){
		// Long presses on dummy entries are ignored; any other pawn is pushed as the selection
		// before the detail view opens.
		if (pawn.IsDummyPawn) {
			return;
		}
		DataManager.PushSelectPawn(pawn);
		
		if(selectChara != null) {
			selectChara.GotoCharaDetail();
		}
		
		GFTLog.D ("OnLongPressCell = " + pawn.UserPawn.id);
	}
}
