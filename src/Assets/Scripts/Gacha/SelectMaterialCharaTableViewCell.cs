/*
 * Draws one row of up to five character icons and forwards taps on them to the table controller.
 * UpdateContent first shows every slot. It then fills one slot per item, with mode-specific icon
 * options and the item's selection number, and hides the unused slots. Finally it keeps the row
 * data so the click handlers can map a column back to its CharaInfo.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class SelectMaterialCharaTableViewCell : TableViewCell<SelectMaterialCharaItemData> {
    [SerializeField]
    private List<GameObject> charas;
    [SerializeField]
    private SelectMaterialCharaTableViewController tableView;
    private SelectMaterialCharaItemData selectMaterialCharaItemData;

    /// <summary>
    /// Must equal the controller's ROW_NUM and must not exceed the number of entries in charas.
    /// </summary>
    private static readonly int MAX_ROW_NUM = 5;

    //全てのキャラを表示する（ログインユーザー所持分）


    public override void UpdateContent(SelectMaterialCharaItemData itemData) {

        // Every slot is shown again first, so slots hidden for a shorter row reappear when the
        // cell shows a full one.
        for (int i = 0; i < MAX_ROW_NUM; i++) {
            charas[i].FindDeep("CharaIcon").SetActive(true);
        }

        int index = 0;
        foreach (var item in itemData.materialCharaInfoList) {

			var option = new CharaIconInfo();
					
			option.sort = DataManager.SortType;
            // Both modes mark party membership and favourites, and STRENGTHEN also turns on the
            // strengthen check; other modes get only the sort type.
            if (DataManager.CharaType == Constants.CharaNum.SELL) {
				option.party = DataManager.CheckPartyMemberWithPawn(item.UserPawn.id);
				option.usePartyCheck = true;
				option.useFavoriteCheck = true;
            } else if (DataManager.CharaType == Constants.CharaNum.STRENGTHEN){
				option.party = DataManager.CheckPartyMemberWithPawn(item.UserPawn.id);
				option.useStrengthenCheck = true;
				option.usePartyCheck = true;
				option.useFavoriteCheck = true;
			}
									
			charas[index].FindDeep("CharaIcon").GetComponent<CharaIcon>().SetInfo(item, option);
            if (tableView != null) {
                // number is the 1-based position in the selection list, or 0 when the character is
                // not selected.
                int number = tableView.SelectedCharaIndex(itemData.materialCharaInfoList[index]);
                SetSelected(index, number);
            }
            index++;
        }

        // Hides the slots after the last item; for example, a row of 2 hides slots 2 to 4.
        for (int i = index; i < MAX_ROW_NUM; i++) {
            charas[i].FindDeep("CharaIcon").SetActive(false);
        }

        // Kept for the click handlers, whose column indexes this list.
        this.selectMaterialCharaItemData = itemData;
    }

    //キャラのカードをタップした
    public void OnClickedCharaIcon(int column) {
        if (tableView != null) {
            tableView.OnPressCell(selectMaterialCharaItemData.materialCharaInfoList[column]);
        }
    }

	//キャラのカードを長押しした
    public void OnLongClickedCharaIcon(int column) {
        if (tableView != null) {
            tableView.OnLongPressCell(selectMaterialCharaItemData.materialCharaInfoList[column]);
        }
    }

    /// <summary>
    /// An index above 0 selects the icon with its selection position, and 0 deselects it.
    /// </summary>
    private void SetSelected(int column, int index) {
        if (index > 0) {
            charas[column].FindDeep("CharaIcon", true).GetComponent<CharaIcon>().Select(index);
        } else {
            charas[column].FindDeep("CharaIcon", true).GetComponent<CharaIcon>().Deselect();
        }
    }
}
