/*
 * Character book screen. Init restores the table's saved anchored position and loads the list for
 * the tab stored in DataManager.BookType. A tab tap writes the new tab there, reloads the list and
 * resets its position. GotoCharaDetail saves both table positions before it navigates, and that
 * saved anchored position is what Init later reads back.
 */
using UnityEngine;

/// <summary>
/// キャラ図鑑
/// </summary>
public class CharaBook : CanvasBase
{
    // レアリティ別のタブ（(int)tab + 1 がレアリティ）
    public enum BookTabNum
    {
        RARE1,
        RARE2,
        RARE3,
        RARE4,
        RARE5,
        RARE6,
    }

    [SerializeField]
    private CharaBookTableViewController tableView;

    public override void Init()
    {
        SetTitle();
        tableView.RestoreAnchoredPosition(DataManager.GetTableViewAnchoredPosition());
        tableView.LoadData(DataManager.BookType);
    }

    /// <summary>
    /// タブ切り替え
    /// </summary>
    public void OnTappedTab(int tab)
    {
        SoundManager.PlaySE(SeNum.UI_TAP);
        DataManager.BookType = (BookTabNum)tab;
        tableView.LoadData(DataManager.BookType);
        tableView.ResetPosition();
    }

    public override void ScrollLock()
    {
        tableView.LockScroll(1f);
    }

    public override void ScrollUnlock()
    {
        tableView.UnlockScroll();
    }

    public void StartNextScene()
    {
        GotoCharaDetail();
    }

    public void GotoCharaDetail()
    {
        if (navigationScript != null)
        {
            // When navigationScript is null, nothing is stored and no navigation happens.
            DataManager.StoreTableViewStartPosition(tableView.StorePosition());
            DataManager.StoreTableViewAnchoredPosition(tableView.StoreAnchoredPosition());
            navigationScript.OnTappedButtonCharaDetail();
        }
    }
}
