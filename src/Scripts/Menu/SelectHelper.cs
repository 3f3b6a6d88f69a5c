/*
 * Hosts the helper selection screen: Awake finds the table view and locks its scrolling until
 * ScrollUnlock. In tutorial mode the back button loses its listeners, and unlocking scroll shows
 * the next tutorial modal.
 */
using UnityEngine;

public class SelectHelper : CanvasBase
{
	private SelectHelperTableViewController tableView;

	protected override void Awake()
	{
		 base.Awake();

        tableView = transform.FindChild("Mask/RootObject/TableView").gameObject.GetComponent<SelectHelperTableViewController>();
        tableView.LockScroll(1f);
	}

	public override void Init()
	{
		//チュートリアルの場合は戻れないようにする
		if(DataManager.IsTutorial){
			// With every listener removed, the back button does nothing, so the tutorial cannot
			// leave this screen.
			backButton.onClick.RemoveAllListeners ();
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
		if(DataManager.IsTutorial){
			ModalTutorial.ShowBattle1_16();
		}
	}

    /// <summary>
    /// キャラクター詳細画面へ遷移する
    /// </summary>
    public void OnTappedCharaIcon()
    {
        if (navigationScript != null)
        {
        	// The flag is set only when navigation exists, right before the detail screen is
        	// opened.
        	DataManager.IsSelectHelperChara = true;
            navigationScript.OnTappedButtonCharaDetail();
        }
    }
}
