/*
 * Drives a character-selection screen whose title, list behaviour and exit route depend on the
 * mode in DataManager.CharaType. Awake wires the back and sort buttons, finds the table view and
 * locks its scrolling at a stored start position. Init then fills the title, sort label, table
 * rows and owned/capacity count. Leaving through StartNextScene (outside EDIT mode) or
 * GotoCharaDetail saves the table's scroll and anchored positions in DataManager, so the next
 * Awake and Init can restore them.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System;

/// <summary>
/// キャラ選択
/// </summary>
public class SelectChara : CanvasBase
{
	//	
	//	Private
	//	
	
	#region 変数
	// キャラ数表示テキスト
	[SerializeField] Text charaCountText;
	
	SelectCharaTableViewController tableView;
	
	#endregion
	
	
	//	
	//	MonoBehaviour
	//	
	#region MonoBehaviour
	protected override void Awake()
	{
		base.Awake();
		
		if(backButton != null) {
			// Any listeners set elsewhere are removed first, so a tap runs only this cleanup and
			// pop.
			backButton.onClick.RemoveAllListeners();
			backButton.onClick.AddListener (
				()=> {
					// The cleanup runs even when navigationScript is null; only the pop depends on
					// it.
					OnTappedBackButton();
					if(navigationScript !=null) {
						this.navigationScript.PopCanvas ();
					}
			});
		}
		
		//並べ替え
		var button = GameObjectHelper.FindDeep(transform, "ImageWindowSort").GetComponent<Button>();
		// ThrottleFirst ignores taps for BUTTON_DISABLE_TIME milliseconds after an accepted one,
		// so a burst of taps opens the modal once.
		button.OnClickAsObservable()
			.ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME))
			.Subscribe(_ => {
				ModalSelectSort.Show(
					new ModalBaseOptions{
						negativeButtonDelegate =()=>{
							// The list is re-sorted only through the modal's
							// negativeButtonDelegate.
							SortUserChara();
						}
					});
			});
		
		tableView = transform.FindChild("Mask/RootObject/TableView").gameObject
			.GetComponent<SelectCharaTableViewController>();
		// The position comes from StoreTableViewStartPosition on an earlier exit; ScrollUnlock
		// releases the lock.
		tableView.LockScroll(DataManager.GetTableViewStartPosition());
	}
	#endregion
	

	//	
	//	Public
	//	
		
	#region Canvasメソッド
	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init()
	{
		InitUI();
	}
	#endregion
	
	
	/// <summary>
	/// UIの初期化
	/// </summary>
	void InitUI() {
		SetTitle();
		SetSortTitle();
		SetCharaData();
		SetCondition();
	}
	
	
	protected override void SetTitle()
	{
		if (titleObject != null) {
			
			//現在選択中のキャラ
			Text title = titleObject.transform.Find("WindowTitle/TextTitle").GetComponent<Text>();
			
			// Any other CharaType leaves the title text unchanged.
			if (DataManager.CharaType == Constants.CharaNum.EDIT) {
				title.text = "パーティ入れ替え";
			}
			else if (DataManager.CharaType == Constants.CharaNum.LIST) {
				title.text = "キャラ一覧";
			}
			else if (DataManager.CharaType == Constants.CharaNum.STRENGTHEN) {
				title.text = "ベース選択";
			}
			else if (DataManager.CharaType == Constants.CharaNum.EVOLUTION) {
				title.text = "キャラ選択";
			}
			
		}
	}
	
	

	/// <summary>
	/// 並べ替えのタイトル文言をセット
	/// </summary>
	void SetSortTitle() {
		Text sortTitle = GameObjectHelper.FindDeep(transform, "TextSortTitle").GetComponent<Text>();
		// SortType's integer value indexes SORT_TEXT, so each sort type needs an entry at that
		// index.
		sortTitle.text = Constants.SORT_TEXT[ (int)DataManager.SortType ];
	}

	/// <summary>
	/// キャラクター情報領域制御
	/// </summary>
	void SetCharaData() {
		// The anchored position is restored before LoadData fills the rows.
		tableView.RestoreAnchoredPosition(DataManager.GetTableViewAnchoredPosition());
		tableView.LoadData();
	}
	
	/// <summary>
	/// 表示人数制御
	/// </summary>
	void SetCondition() {
		int haveChara = DataManager.UserPawnFindByUserResponse.UserPawnList.Count;
		int haveCharaMax = DataManager.UserLookupResponse.PawnCapacityMax;
		// For example, 45 owned with a capacity of 100 shows "45 / 100".
		charaCountText.text = string.Format("{0} / {1}", haveChara, haveCharaMax);
	}
	
	
	/// <summary>
	/// キャラクターの並び替えをする
	/// </summary>
	void SortUserChara() {
		// After DataManager reorders the list, the rows are reloaded and scrolled back to the
		// start.
		DataManager.SortUserPawn();
		SetSortTitle();
		if(tableView != null) {
			tableView.LoadData();
			tableView.ResetPosition();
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
	
	#region EVENT
	//	
	//	Event
	//	
	public override void ScrollLock()
	{
		if(tableView != null) {
			// Uses a fixed 1f, unlike Awake, which uses the stored start position.
			tableView.LockScroll(1f);
		}
	}
	
	
	public override void ScrollUnlock()
	{
		if(tableView != null) {
			tableView.UnlockScroll();
		}
	}

	// キャラ選択時の画面遷移
	void OnTappedBackButton() {
		SoundManager.PlaySE(SeNum.UI_POPUP_CLOSE);
		// EDIT clears the chosen pawn, STRENGTHEN empties the material list, and other modes keep
		// their selections.
		if(DataManager.CharaType == Constants.CharaNum.EDIT) {
			DataManager.DeselectPawn();
		}
		else if(DataManager.CharaType == Constants.CharaNum.STRENGTHEN) {
			DataManager.SelectMaterialCharaList.Clear();
		}
	}
	
	public void StartNextScene()
	{
		if (navigationScript != null) {
			// EDIT stores nothing, so positions saved by an earlier visit in another mode stay in
			// DataManager.
			if(DataManager.CharaType != Constants.CharaNum.EDIT) {
				DataManager.StoreTableViewStartPosition( tableView.StorePosition() );
				DataManager.StoreTableViewAnchoredPosition( tableView.StoreAnchoredPosition() );
			}
			switch(DataManager.CharaType) {
				// Only EDIT plays a tap sound and pops back to the EDIT_PARTY canvas.
				case Constants.CharaNum.EDIT:
					SoundManager.PlaySE (SeNum.UI_TAP);
					navigationScript.PopCanvas( Navigation.CanvasNum.EDIT_PARTY);
					break;
				case Constants.CharaNum.LIST:
					navigationScript.OnTappedButtonCharaDetail();
					break;
				case Constants.CharaNum.STRENGTHEN:
					navigationScript.OnTappedButtonStrengthen();
					break;
				case Constants.CharaNum.EVOLUTION:
					navigationScript.OnTappedButtonEvolution();
					break;
			}
		}
	}
	
	public void GotoCharaDetail()
	{
		if (navigationScript != null) {
			// Unlike StartNextScene, positions are stored in every mode.
			DataManager.StoreTableViewStartPosition( tableView.StorePosition() );
			DataManager.StoreTableViewAnchoredPosition( tableView.StoreAnchoredPosition() );
			navigationScript.OnTappedButtonCharaDetail();
		}
	}
	#endregion
}
