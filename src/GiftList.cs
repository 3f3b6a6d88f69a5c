/*
 * Screen that lists the user's gifts under two tabs, acquired and received, and shows them in a
 * GiftListTableViewController. Awake wires each tab toggle to OnTappedToggle and finds the table,
 * which starts scroll-locked. Init then turns on the toggle for DataManager.GiftType and loads
 * that tab. DataManager.GiftType records the active tab: a toggle tap reloads the table and
 * updates it, and the detail button uses it to choose which cached list an index refers to.
 * Opening an unread received gift first sends a read request and goes to the detail screen only if
 * the request succeeds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;

public class GiftList : CanvasBase
{
    /// <summary>
    /// タブ番号の列挙体
    /// </summary>
    public enum ListTabNum
    {
        ACQUISITION,
        RECEIPT
    }

    // 未読バッチ
    [SerializeField]
    private GameObject badgeObject;

    /// <summary>
    /// ギフトリストトグルの辞書。
    /// </summary>
    private Dictionary<string, ListTabNum> giftListToggleDictonary = new Dictionary<string, ListTabNum>() {
        {"ToggleLeft", ListTabNum.ACQUISITION},
        {"ToggleRight", ListTabNum.RECEIPT},
    };

    // ギフトリストのトグル配列
    private List<GameObject> giftListToggleArray = new List<GameObject>();

    // ギフト一覧のテーブルビュー
    private GiftListTableViewController tableView;

    /// <summary>
    /// Awake処理。
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        InitTab();
        tableView = GameObjectHelper.FindDeep(transform, "TableView").gameObject.GetComponent<GiftListTableViewController>();
        // The table starts locked; ScrollUnlock releases it.
        tableView.LockScroll();
    }

    public override void Init()
    {
        // TabNumから該当するトグルを取得し、選択状態にする。
        Toggle toggle = giftListToggleArray[(int)DataManager.GiftType].GetComponent<Toggle>();
        // Setting isOn may raise OnTappedToggle, but that handler returns early because the tab
        // already equals DataManager.GiftType. SetUpTab then loads the table directly.
        toggle.isOn = InitToggle(DataManager.GiftType);
        SetUpTab(DataManager.GiftType);
    }

    /// <summary>
    /// タブ周りのイベントセットアップ処理
    /// </summary>
    private void InitTab()
    {
        // Visits ACQUISITION, then RECEIPT. First throws if a value has no dictionary entry.
        foreach (ListTabNum num in (ListTabNum[])Enum.GetValues(typeof(ListTabNum))) {
            var findName = giftListToggleDictonary.First(c => c.Value == num).Key;
            GameObject toggleObject = GameObjectHelper.FindDeep(transform, findName);
            giftListToggleArray.Add(toggleObject);
            Toggle toggle = toggleObject.GetComponent<Toggle>();

            // 初期選択状態を設定する
            toggle.isOn = InitToggle(num);

            // タップイベントを設定する
            toggle.onValueChanged.AddListener(c => OnTappedToggle(toggle.name, c));
        }
    }

    /// <summary>
    /// 渡された<see cref="ListTabNum">ListTabNum</see>が、
    /// 現在選択中のタブかどうかを返す。
    /// </summary>
    /// <returns><c>true</c>, if the tab is selected, <c>false</c> otherwise.</returns>
    /// <param name="num">Number.</param>
    private bool InitToggle(ListTabNum num)
    {
        return (num == DataManager.GiftType);
    }

    /// <summary>
    /// トグルがタップされた時の処理
    /// </summary>
    /// <param name="name">トグルの名前</param>
    /// <param name="isOn">トグルの状態</param>
    public void OnTappedToggle(string name, bool isOn)
    {
        // Ignores the off event of the tab being left and a repeat tap on the current tab. The
        // table is reset and reloaded before GiftType changes; SetUpTab works from its argument,
        // not from GiftType.
        if (isOn && !giftListToggleDictonary[name].Equals(DataManager.GiftType)) {
            SoundManager.PlaySE(SeNum.UI_TAP);
            tableView.ResetCellsAndPosition();
            SetUpTab(giftListToggleDictonary[name]);
            DataManager.GiftType = giftListToggleDictonary[name];
        }
    }

    /// <summary>
    /// Start処理。
    /// </summary>
    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Update処理。 
    /// </summary>
    protected override void Update()
    {
        base.Update();
    }

    public override void ScrollLock()
    {
        if (tableView != null) {
            tableView.LockScroll();
        }
    }

    public override void ScrollUnlock()
    {
        if (tableView != null) {
            tableView.UnlockScroll();
        }
    }

    /// <summary>
    /// 詳細ボタンタップイベント。 
    /// </summary>
    /// <param name="index">選択されたボタンのインデックス</param>
    public void OnTappedDetailButton(int index)
    {
        SoundManager.PlaySE(SeNum.UI_TAP);
        // index is the row's DataIndex, which points into the same list LoadData used for the
        // current tab, so GiftType must still match the tab on screen.
        if (DataManager.GiftType == ListTabNum.ACQUISITION) {
            DataManager.Select_Gift = DataManager.UserGiftCouponListUpAddResponse.UserGiftList[index];
        } else if (DataManager.GiftType == ListTabNum.RECEIPT) {
            DataManager.Select_Gift = DataManager.UserGiftCouponListUpReceiveResponse.UserGiftList[index];
            // A null or zero read_at marks an unread gift; the list uses the same test to show the
            // NEW mark.
            if (DataManager.Select_Gift.read_at == null || DataManager.Select_Gift.read_at == 0) {
                // The read request runs first and the screen stays put on error. The early return
                // keeps GotoGiftDetail from running a second time.
                new UserGiftReadProcedures(this).
                    AddId(DataManager.Select_Gift.id.Value).
                    Start((giftReadMessageList, giftReadIsError) => {
                        if (giftReadIsError) {
                            return;
                        }
                        GotoGiftDetail();
                    });
                return;
            }
        }
        GotoGiftDetail();
    }

    /// <summary>
    /// タブのセットアップを行います
    /// </summary>
    /// <param name="tab">選択されたタブ</param>
    private void SetUpTab(ListTabNum tab)
    {
        // The badge is refreshed even when tableView is null.
        SetupBadge();
        if (tableView != null) {
            tableView.LoadData(tab);
        }
    }

    /// <summary>
    /// 未読バッジを設定します.
    /// </summary>
    private void SetupBadge()
    {
        // UnreadCount comes from the cached unread-count response; this method only reads it.
        ComUtil.BadgeDisplay(badgeObject, DataManager.UserGiftCountUnreadResponse.UnreadCount);
        if (navigationScript != null) {
            navigationScript.UpdateBadgeDisplay();
        }
    }

    /// <summary>
    /// ギフト詳細画面に遷移します
    /// </summary>
    private void GotoGiftDetail()
    {
        // Without a navigation script nothing happens, not even the badge update.
        if (navigationScript != null) {
            SetupBadge();
            navigationScript.OnTappedButtonGiftDetail();
        }
    }
}
