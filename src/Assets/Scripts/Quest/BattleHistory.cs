/*
 * Battle history screen: finds the table view and locks it on Awake, and Init shows a no-history
 * object when the recording list is empty. The lock methods pass the table lock or unlock through,
 * guarded against a missing table view.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleHistory : CanvasBase{
    // 戦歴なし
    [SerializeField] GameObject noBattleHistoryObject;
    BattleHistoryTableViewController tableView;
    protected override void Awake () {
        base.Awake();

        // The table view is found by the child name TableView and is locked until ScrollUnlock is
        // called.
        tableView = GameObjectHelper.FindDeep(this.transform, "TableView").gameObject.GetComponent<BattleHistoryTableViewController>();
        tableView.LockScroll(1f);
    }

    public override void Init(){
        // The placeholder is active only when the recording list has no entries, and it is hidden
        // otherwise.
        noBattleHistoryObject.SetActive(
            DataManager.MultiplayRecordingResponse.BattleRecordingList.Count == 0
        );
    }
    
    protected override void Start () {
        base.Start();
    }
    
    protected override void Update () {
        base.Update();
    }

    public override void ScrollLock(){
        if(tableView != null){
            tableView.LockScroll(1f);
        }
    }

    public override void ScrollUnlock(){
        if(tableView != null){
            tableView.UnlockScroll();
        }
    }
}
