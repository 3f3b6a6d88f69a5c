/*
 * Shows the rescue request list. Awake finds the table view under a fixed child path, locks its
 * scrolling and routes the table's BP choice to navigation. Init shows the empty-state object when
 * DataManager's request list has no entries.
 */
using UnityEngine;

public class ResqueRequest : CanvasBase
{
	/// <summary>
	/// 救助依頼なしの表示
	/// </summary>
	[SerializeField]
	private GameObject noResqueRequestObject;

	private ResqueRequestTableViewController tableView;

	protected override void Awake()
	{
		 base.Awake();

        tableView = transform.FindChild("Mask/RootObject/TableView").gameObject.GetComponent<ResqueRequestTableViewController>();
        tableView.LockScroll(1f);
        // The index received is the BP button chosen in the confirm modal (0, 1 or 2), forwarded
        // to navigation with false.
        tableView.SetButtonCallBack((index) => {
            navigationScript.OnTappedButtonBattleBPConfirm(index, false);
        });
	}

    public override void Init()
    {
        noResqueRequestObject.SetActive(DataManager.MultiplayBattleRequestResponse.BattleRequestList.Count == 0);
    }

	protected override void Start()
	{
		 base.Start();
	}

	protected override void Update()
	{
		 base.Update();
	}

	/// <summary>
	/// テーブルビュースクロール停止
	/// </summary>
	public override void ScrollLock(){
		if(tableView != null){
			tableView.LockScroll(1f);
		}
	}

	/// <summary>
	/// テーブルビュースクロール解除
	/// </summary>
	public override void ScrollUnlock(){
		if(tableView != null){
				tableView.UnlockScroll();
		}
	}
}
