/*
 * Fills one table row with up to five character icons from a CharaBookItemData and forwards icon
 * taps and long presses to the owning table view with the matching CharaInfo. UpdateContent stores
 * the row data that the click handlers read by column, so it must run before any icon can be
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CharaBookTableViewCell : TableViewCell<CharaBookItemData>
{
    [SerializeField]
    private List<GameObject> charas;
    [SerializeField]
    private CharaBookTableViewController tableView;

    static readonly int MAX_ROW_NUM = 5;

    private CharaBookItemData charaBookItemData;

    public override void UpdateContent(CharaBookItemData itemData)
    {
        // Cells are reused, so every icon slot is re-enabled first in case an earlier, shorter row
        // hid some of them.
        for (int i = 0; i < MAX_ROW_NUM; i++)
        {
            GameObjectHelper.FindDeep(charas[i], "CharaIcon", true).SetActive(true);
        }

        int columnCount = 0;
        foreach(CharaInfo itemPawn in itemData.charaBookInfoList)
        {
            // Characters not yet registered in the book are given the book dummy id before their
            // icon is set.
            if(!itemPawn.IsRegistedBook)
            {
                itemPawn.SetDummyId(Constants.DummyPawnNum.BOOK);
            }

            GameObjectHelper.FindDeep(charas[columnCount], "CharaIcon", true).GetComponent<CharaIcon>().SetBookInfo(itemPawn, new CharaBookIconInfo());
            columnCount++;
        }

        // Slots past the last character are hidden; for example, a row of 3 characters hides slots
        // 3 and 4.
        for (int i = columnCount; i < MAX_ROW_NUM; i++)
        {
            GameObjectHelper.FindDeep(charas[i], "CharaIcon", true).SetActive(false);
        }

        charaBookItemData = itemData;
    }

    public void OnClickedCharaIcon(int column)
    {
        if(tableView != null)
        {
            tableView.OnPressCell(charaBookItemData.charaBookInfoList[column]);
        }
    }

    public void OnLongClickedCharaIcon(int column)
    {
        if (tableView != null)
        {
            tableView.OnLongPressCell(charaBookItemData.charaBookInfoList[column]);
        }
    }
}
