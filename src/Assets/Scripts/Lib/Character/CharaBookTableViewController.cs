/*
 * Builds the character book table for one tab by fetching that tab's characters, grouping them
 * into rows of five and refreshing the view. A tap pushes the chosen character to DataManager and
 * starts the next scene through the CharaBook on the root object. A long press pushes the
 * character and opens its detail through the serialized charaBook reference.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(ScrollRect))]
public class CharaBookTableViewController : TableViewController<CharaBookItemData>
{
    [SerializeField]
    private CharaBook charaBook;

    static readonly int ROW_NUM = 5;

    public void LoadData(CharaBook.BookTabNum tab)
    {
        tableData.Clear();
        tableData = new List<CharaBookItemData>();

        CharaBookItemData pawnOneList = null;

        // The rarity requested is the tab index plus one; for example, tab 0 loads rarity 1.
        List<Dorroto.PriveFenClient.Sdk.Model.Game_Pawn_TableJson> pawnAllList = DataManager.PawnGetAllResponse.PawnListWithRarity((int)tab + 1);
        for (int i = 0; i < pawnAllList.Count; i++)
        {
            if (pawnOneList == null)
            {
                pawnOneList = new CharaBookItemData();
                pawnOneList.charaBookInfoList = new List<CharaInfo>();
            }

            pawnOneList.charaBookInfoList.Add(new CharaInfo(pawnAllList[i].id));

            // A row is closed when it reaches five entries or at the last character; for example,
            // 12 characters give rows of 5, 5 and 2.
            if (pawnOneList.charaBookInfoList.Count == ROW_NUM || i == pawnAllList.Count - 1)
            {
                tableData.Add(pawnOneList);
                pawnOneList = null;
            }
        }

        UpdateContents();
    }

    protected override float CellHeightAtIndex(int index)
    {
        // Each row is 8 units taller than the base height, which adds spacing between rows.
        return base.CellHeightAtIndex(index) + 8.0f;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }

    public void OnPressCell(CharaInfo pawn)
    {
        // The selection is pushed before the scene change so the next scene can read it.
        DataManager.PushSelectPawn(pawn);
        GameObjectHelper.GetRoot(transform).GetComponent<CharaBook>().StartNextScene();

        GFTLog.D("CharaNo = " + pawn.Pawn.id, true);
    }

    public void OnLongPressCell(CharaInfo pawn)
    {
        DataManager.PushSelectPawn(pawn);
        if (charaBook != null)
        {
            charaBook.GotoCharaDetail();
        }

        GFTLog.D("OnLongPressCell = " + pawn.Pawn.id, true);
    }
}
