/*
 * A canvas that hosts the gift-return table. On Awake it finds the table and locks its scrolling.
 * ScrollLock and ScrollUnlock pass through to the table. The table calls OnTappedGiftButton after
 * a coupon is sent, which refreshes the player status and hands control back to navigation.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftReturn : CanvasBase {

    private GiftReturnTableViewController tableView;


    protected override void Awake () {
        base.Awake();
        // The table must sit at Mask/RootObject/TableView under this canvas.
        tableView = transform.FindChild("Mask/RootObject/TableView").gameObject.GetComponent<GiftReturnTableViewController>();
        // Scrolling starts locked and stays that way until ScrollUnlock is called.
        tableView.LockScroll();
	}
	
	protected override void Start () {
        base.Start();

    }
	
	protected override void Update () {
        base.Update();
	}

    public override void ScrollLock() {
        if (tableView != null) {
            tableView.LockScroll();
        }
    }
    public override void ScrollUnlock() {
        if (tableView != null) {
            tableView.UnlockScroll();
        }
    }
    /// <summary>
    /// 受け取りウィンドウでがOKを押したら呼ばれてトップ画面に戻る
    /// </summary>
    public void OnTappedGiftButton() {
        if (navigationScript != null) {
            // Player status is refreshed before the result handler runs.
            navigationScript.UpdatePlayerStatus();
            navigationScript.OnTappedButtonGiftResult();
        }
    }
}
