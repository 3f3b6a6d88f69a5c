/*
 * Shows the friend list canvas. It works in one of three modes, chosen by
 * DataManager.FriendListType: LIST for all friends, BP for friends who can be sent BP, and GIFT
 * for picking a friend to receive a gift. InitDisplay shows the title, buttons and counters for
 * the current mode. FriendListTableViewController calls InitDisplay again whenever it reloads, so
 * the header always follows the mode. Awake finds the table view and locks scrolling. Init sets up
 * the display and loads the rows. The remaining public methods are callbacks: sending BP to
 * everyone, moving to the gift result screen after a gift, and opening character details after the
 * controller has stored the selected pawn.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx.Triggers;
using UniRx;
using UnityEngine.EventSystems;
using Dorroto.PriveFenClient.Sdk.Model;

#pragma warning disable 414
public class FriendList : CanvasBase
{
    [SerializeField]
    private GameObject friendCountObject; // フレンド数表示オブジェクト

    /// テーブルビュー.
    FriendListTableViewController tableView;

    protected override void Awake()
    {
        base.Awake();

        // The child is found by a fixed path under this canvas. If it is missing, .gameObject
        // throws during Awake.
        tableView = transform.FindChild("Mask/RootObject/TableView").gameObject.GetComponent<FriendListTableViewController>();
        tableView.LockScroll(1.0f);
    }
    public override void Init()
    {
        InitDisplay();
        // LoadData calls InitDisplay again through its friendList field, so the display is set up
        // twice on Init.
        tableView.LoadData();
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    public override void ScrollLock()
    {
        if (tableView != null) {
            tableView.LockScroll(1.0f);
        }
    }

    public override void ScrollUnlock()
    {
        if (tableView != null) {
            tableView.UnlockScroll();
        }
    }

    /// <summary>
    /// Called by the table controller after it has pushed the chosen friend's leader onto
    /// DataManager.
    /// </summary>
    public void OnTappedCharaIcon()
    {
        // 編成情報の画面遷移
        if (navigationScript != null) {
            navigationScript.OnTappedButtonCharaDetail();
        }
    }

    public void OnTappedAllSendButton()
    {
        SoundManager.PlaySE(SeNum.UI_TAP);

        // Sends BP to every eligible friend at once. Only on success is the table reloaded, which
        // also refreshes the counts and buttons in InitDisplay.
        new FriendSendBPProcedures(this).Start((messageList, IsError) => {
             if (IsError) {
                return;
             }
             // フレンド一覧ロード
             tableView.LoadData(); 
        });
    }

    public void OnTappedGiftButton()
    {
        if (navigationScript != null) {
            // The player status is refreshed before moving to the gift result screen, after a gift
            // has been sent.
            navigationScript.UpdatePlayerStatus();
            navigationScript.OnTappedButtonGiftResult();
        }
    }

    public void InitDisplay() {
        // Each element is active only in its own mode. For example, in GIFT mode only
        // WindowTitleGift is shown among these, and ButtonAllSend is hidden.
        GameObjectHelper.FindDeep(gameObject, "WindowTitleList").SetActive(DataManager.FriendListType == Constants.FriendListNum.LIST);
        GameObjectHelper.FindDeep(gameObject, "WindowTitleBP").SetActive(DataManager.FriendListType == Constants.FriendListNum.BP);
        GameObjectHelper.FindDeep(gameObject, "ButtonAllSend").SetActive(DataManager.FriendListType == Constants.FriendListNum.BP);
        GameObjectHelper.FindDeep(gameObject, "TextSendBPNoFriend").SetActive(DataManager.FriendListType == Constants.FriendListNum.BP);

        GameObjectHelper.FindDeep(gameObject, "WindowTitleGift").SetActive(DataManager.FriendListType == Constants.FriendListNum.GIFT);

        if (DataManager.FriendListType == Constants.FriendListNum.BP) {
            // In BP mode the friend count overrides the settings above. With 0 BP friends, the
            // no-friend text shows and the scrollbar and send-all button hide. With 3 friends, the
            // reverse happens.
            GameObjectHelper.FindDeep(gameObject, "TextSendBPNoFriend").SetActive(DataManager.FriendFindBPFriendResponse.FriendListCount <= 0);
            GameObjectHelper.FindDeep(gameObject, "Scrollbar").SetActive(DataManager.FriendFindBPFriendResponse.FriendListCount > 0);
            GameObjectHelper.FindDeep(gameObject, "ButtonAllSend").SetActive(DataManager.FriendFindBPFriendResponse.FriendListCount > 0);
        }
        if (DataManager.FriendListType == Constants.FriendListNum.LIST)
        {
            int friendCount = DataManager.FriendFindByUserResponse.FriendCount;
            int friendCountMax = DataManager.UserLookupResponse.FriendCapacityMax;
            friendCountObject.SetActive(true);

            // Written as "count / capacity", for example 12 friends with a capacity of 50 gives
            // "12 / 50".
            GameObjectHelper.FindDeep(friendCountObject, "TextBody").GetComponent<Text>().text = string.Format("{0} / {1}", friendCount, friendCountMax);
        }
    }
}
