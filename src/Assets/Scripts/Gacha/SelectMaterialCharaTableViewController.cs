/*
 * Builds the material-selection table and keeps the shared selection in
 * DataManager.SelectMaterialCharaList. LoadData splits the user's pawns into rows of five and, in
 * STRENGTHEN mode, leaves out the pawn being strengthened. A tap toggles a pawn in or out of the
 * selection up to a per-mode cap, then notifies SelectMaterialChara and redraws the cells. While
 * redrawing, the cells ask SelectedCharaIndex for each pawn's number. A long press opens the
 * detail screen.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using FastScrollerDemo;

[RequireComponent(typeof(ScrollRect))]
public class SelectMaterialCharaTableViewController : TableViewController<SelectMaterialCharaItemData> {
    [SerializeField]
    private SelectMaterialChara selectMaterialChara;

    /// <summary>
    /// Characters per row; this matches the cell's MAX_ROW_NUM.
    /// </summary>
    private static readonly int ROW_NUM = 5;

    public void LoadData() {	//データを集計して、tableviewを表示する
        tableData.Clear();
        tableData = new List<SelectMaterialCharaItemData>();

        List<Dorroto.PriveFenClient.Sdk.Model.UserBox_UserPawn_TableJson> dataList = DataManager.UserPawnFindByUserResponse.UserPawnList;

		SelectMaterialCharaItemData itemData = null;

        for (int i = 0; i < dataList.Count; i++) {
			//１つずつ順番に見て行く
           
			CharaInfo material = new CharaInfo(dataList[i]);	//データとのbindクラス

			// A new row starts after the previous one was flushed.
			if (itemData == null) {
				itemData = new SelectMaterialCharaItemData();
				itemData.materialCharaInfoList = new List<CharaInfo>();
			}
		
            if (DataManager.CharaType == Constants.CharaNum.STRENGTHEN){
				//強化の場合、すでに選択しているものと違うならば入ってる
				if(DataManager.Select_Pawn.UserPawn.id != material.UserPawn.id){
					itemData.materialCharaInfoList.Add(material);
				}
			}
			else{
                //入ってる
				itemData.materialCharaInfoList.Add(material);
			}

            //もしいっぱいになったら、もしくはもう無くなったら一行終了
            if (itemData.materialCharaInfoList.Count == ROW_NUM || i == dataList.Count - 1) {
				// A row is flushed when it holds five or at the last pawn, so 12 pawns in SELL
				// mode give rows of 5, 5 and 2.
				tableData.Add(itemData);
				itemData = null;
            }
		}

		UpdateContents();
	}

	protected override float CellHeightAtIndex(int index)
    {
        // Adds a fixed 8 units to every row's base height.
        return base.CellHeightAtIndex (index) + 8f;
    }

	protected override void Awake(){
		base.Awake();
	}

	protected override void Start(){
		base.Start();
	}

 	//キャラがタップされた
    public void OnPressCell(CharaInfo pawn) {
	
        // A pawn is matched by user pawn id through SameUserPawn, not by reference, so a CharaInfo
        // rebuilt by LoadData still matches its selected copy.
        if (DataManager.SelectMaterialCharaList.Any(c => c.SameUserPawn(pawn.UserPawn.id))) {
		//選択済みのキャラ
			DataManager.SelectMaterialCharaList.Remove(DataManager.SelectMaterialCharaList.Find(c => c.SameUserPawn(pawn.UserPawn.id)));
			if (selectMaterialChara != null) {
				selectMaterialChara.OnPressCell();
			}
			UpdateContents();
        } else {
		//もう一つ追加したい場合

			int maxMaterials = DataManager.CharaType == Constants.CharaNum.STRENGTHEN
			                   ? Constants.MAX_MATERIALS_FOR_STRENGTHEN
			                   : Constants.MAX_MATERIALS_FOR_SELL;
            
			// The cap is MAX_MATERIALS_FOR_STRENGTHEN in STRENGTHEN mode and
			// MAX_MATERIALS_FOR_SELL otherwise; at the cap a tap on an unselected pawn changes
			// nothing and redraws nothing.
			if (DataManager.SelectMaterialCharaList.Count < maxMaterials) {
				DataManager.SelectMaterialCharaList.Add(pawn);
				if (selectMaterialChara != null) {
					selectMaterialChara.OnPressCell();
				}
				UpdateContents();
			}
		}
		GFTLog.D ("CharaNo = " + pawn.UserPawn.id, true);
    }

    public void OnLongPressCell(CharaInfo pawn)	//一覧から詳細に移動
    {
		// Stores the pawn as DataManager's selected pawn before the parent saves the scroll
		// position and navigates.
		DataManager.PushSelectPawn(pawn);

		if (selectMaterialChara != null) {
			selectMaterialChara.GotoCharaDetail();
		}
    }

    /// <summary>
    /// Used after a sale: the selection is emptied and LoadData rebuilds the rows from
    /// DataManager's pawn list.
    /// </summary>
    public void removeSelectedChara(){
		if (DataManager.SelectMaterialCharaList != null) {
			DataManager.SelectMaterialCharaList.Clear();
		}
        LoadData();	//tavleviewの更新
    }

    /// <summary>
    /// Returns the 1-based position in the selection, or 0 when the pawn is absent; for example,
    /// the third selected pawn gives 3.
    /// </summary>
    public int SelectedCharaIndex(CharaInfo pawn) {
        for (int i = 0; i < DataManager.SelectMaterialCharaList.Count; i++) {
            if (DataManager.SelectMaterialCharaList[i].UserPawn.id ==
                pawn.UserPawn.id) {
                return i + 1;
            }
        }
        return 0;
    }

 }
