/*
 * Shows the friend request page, which has two tabs. APPROVAL lists received requests and
 * APPLICATION lists sent requests; both are loaded by FriendApplyTableViewController. Awake
 * creates the two toggles in enum order, wires their change listeners, finds the table view and
 * locks its scrolling. Init turns on the initial tab's toggle and makes sure that tab's data is
 * loaded. After that, turning on a different toggle reloads the table for that tab. currentNum
 * records which tab is loaded, so a tap on the tab already shown does nothing. The table view also
 * calls OnPressCell after a request is accepted or rejected, so the navigation badges are
 * refreshed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx.Triggers;
using UniRx;
using UnityEngine.EventSystems;
using Dorroto.PriveFenClient.Sdk.Model;

#pragma warning disable 414
public class FriendApply : CanvasBase
{
    public enum ApplyTabNum {
        APPROVAL,
        APPLICATION,
    }

    private Dictionary<string, ApplyTabNum> friendApplyToggleDictonary = new Dictionary<string, ApplyTabNum>{
        { "ToggleLeft", ApplyTabNum.APPROVAL },
        { "ToggleRight", ApplyTabNum.APPLICATION },
    };

    private List<GameObject> friendApplyToggleArray = new List<GameObject>();

    //初期表示時のタブ設定
    private static ApplyTabNum initTabNum = ApplyTabNum.APPROVAL;

    /// <summary>
    /// The tab whose data is loaded. It is never set before Init, so it starts at APPROVAL, the
    /// enum's first value.
    /// </summary>
    private ApplyTabNum currentNum;

    private FriendApplyTableViewController tableView;

    protected override void Awake()
    {
        base.Awake();

        InitTab();

        tableView = GameObjectHelper.FindDeep(transform, "TableView").gameObject.GetComponent<FriendApplyTableViewController>();
        // Scrolling starts locked; ScrollUnlock releases it.
        tableView.LockScroll(1.0f);
    }

    public override void Init()
    {
        // The cast to int indexes the list correctly only because InitTab adds the toggles in enum
        // order.
        Toggle toggle = friendApplyToggleArray[(int)InitToggleNum()].GetComponent<Toggle>();
        toggle.isOn = InitToggle(InitToggleNum());
        // OnTappedToggle skips the tab that equals currentNum. When currentNum already matches the
        // initial tab, as on the first Init, this explicit call is what loads the table.
        if (currentNum == InitToggleNum()) {
            SetUpTab(currentNum);
        }
    }

    private void InitTab()
    {
        foreach (ApplyTabNum num in System.Enum.GetValues(typeof(ApplyTabNum))) {
            GameObject toggleObj = GameObjectHelper.FindDeep(transform, (friendApplyToggleDictonary.First(c => c.Value == num)).Key);
            friendApplyToggleArray.Add(toggleObj);

            Toggle toggle = toggleObj.GetComponent<Toggle>();
            toggle.isOn = InitToggle(num);
            // The listener passes the toggle's name, which equals its dictionary key because the
            // toggle was found by that key.
            toggle.onValueChanged.AddListener((c) => OnTappedToggle(toggle.name, c));
        }
    }
    private ApplyTabNum InitToggleNum()
    {
        return initTabNum;
    }
    private bool InitToggle(ApplyTabNum num)
    {
        return num == InitToggleNum();
    }

    public void OnTappedToggle(string name, bool isOn)
    {
        // Calls with isOn false do nothing, and so does turning on the tab that is already loaded.
        // This is how one tap triggers one reload and one tap sound.
        if (isOn && !friendApplyToggleDictonary[name].Equals(currentNum)) {
            SoundManager.PlaySE(SeNum.UI_TAP);

            SetUpTab(friendApplyToggleDictonary[name]);
            // currentNum is updated only after the new tab's data has been loaded.
            currentNum = friendApplyToggleDictonary[name];
        }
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

    public void OnPressCell()
    {
        if (navigationScript != null) {
            navigationScript.UpdateBadgeDisplay();
        }
    }

    private void SetUpTab(ApplyTabNum tab)
    {
        if (tableView != null) {
            // The old cells and scroll position are reset before the other tab's list is loaded.
            tableView.ResetCellsAndPosition();
            tableView.LoadData(tab);
        }
    }
}
