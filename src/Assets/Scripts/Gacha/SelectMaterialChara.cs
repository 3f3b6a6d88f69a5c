/*
 * Runs the character picker used both to choose strengthening materials and to sell characters,
 * switching on DataManager.CharaType. The selection lives in DataManager.SelectMaterialCharaList.
 * SelectMaterialCharaTableViewController changes it and then calls OnPressCell here, which
 * recomputes the totals and the OK button. In STRENGTHEN mode, OK saves the scroll position and
 * pops back with the selection kept. In SELL mode, OK opens a confirmation that sends the sale,
 * then clears the selection and redraws.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UniRx;

public class SelectMaterialChara : CanvasBase
{
	/* UI */
	[SerializeField]
	private Text charaCountText;
	[SerializeField]
	private Text selesGoldText;
	[SerializeField]
	private Text expValueText;
	[SerializeField]
	private Text needGoldText;
	[SerializeField]
	private Button okButton;

	/// <summary>
	/// Looked up once in Awake and shared by loading, sorting, scroll locking and position saving.
	/// </summary>
	private SelectMaterialCharaTableViewController tableView;
		
	protected override void Awake(){
		base.Awake();

		if(backButton != null){
			// Removes listeners already on the back button, so only the handler below runs on a
			// tap.
			backButton.onClick.RemoveAllListeners();

			backButton.onClick.AddListener(() => {
				SoundManager.PlaySE(SeNum.UI_POPUP_CLOSE);
				// Leaving by the back button discards the current selection, unlike the STRENGTHEN
				// OK path, which keeps it.
				DataManager.SelectMaterialCharaList.Clear();
				if (navigationScript != null) navigationScript.PopCanvas();
			});
		}
			
		// ThrottleFirst passes the first click and drops further clicks for BUTTON_DISABLE_TIME
		// milliseconds, so a burst of taps opens one sort modal.
		transform.FindDeep("ImageWindowSort", false).GetComponent<Button>()
			.OnClickAsObservable()
			.ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME))
			.Subscribe(_ => {
				/* ソートモーダル */
				ModalSelectSort.Show(new ModalBaseOptions {
					negativeButtonDelegate = ()=>{
						// The sort is applied from the modal's negative button delegate.
						SortUserChara();
					}
				});
			});
				
		tableView = transform.FindChild("Mask/RootObject/TableView").gameObject
			.GetComponent<SelectMaterialCharaTableViewController>();
		// Passes the table start position saved by StoreTableViewStartPosition before this screen
		// was last left.
		tableView.LockScroll(DataManager.GetTableViewStartPosition());
	}
		
	public override void Init(){
		InitUI();
	}
		
	/// <summary>
	/// The order is the title and info group, then the sort label, then the table rows, then the
	/// totals read from the selection.
	/// </summary>
	private void InitUI(){
		SetTitle();
		SetSortTitle();
		SetCharaData();
		SetCondition();
	}
		
	protected override void SetTitle(){
		if(titleObject != null){
			Text title = titleObject.transform.Find("WindowTitle/TextTitle").GetComponent<Text>();

			// Only STRENGTHEN and SELL set a title and swap the info groups; any other CharaType
			// leaves both as they are.
			if (DataManager.CharaType == Constants.CharaNum.STRENGTHEN){
				title.text = "素材選択";
				transform.FindDeep("StrengthenInfoGroup", true).SetActive(true);
				transform.FindDeep("SellInfoGroup", true).SetActive(false);
			}
			else if (DataManager.CharaType == Constants.CharaNum.SELL){
				title.text = "キャラお別れ";
				transform.FindDeep("StrengthenInfoGroup", true).SetActive(false);
				transform.FindDeep("SellInfoGroup", true).SetActive(true);
			}
		}
				
	}

	private void SetSortTitle(){
		// SORT_TEXT is indexed by the enum's integer value, so its entries must follow the
		// SortType order.
		transform.FindDeep("TextSortTitle", false).GetComponent<Text>().text = Constants.SORT_TEXT[(int)DataManager.SortType];
	}
		
	private void SetCharaData(){
		// Restores the anchored position that ClickOkButton or GotoCharaDetail saved, before the
		// rows are rebuilt.
		tableView.RestoreAnchoredPosition(DataManager.GetTableViewAnchoredPosition());

		tableView.LoadData();
	}

	/// <summary>
	/// Recomputes every total from shared DataManager state; it runs on init, after each cell tap
	/// and after a sale.
	/// </summary>
	private void SetCondition(){
		if(DataManager.CharaType == Constants.CharaNum.STRENGTHEN){
			expValueText.text = DataManager.GetExperienceforStrengthen().ToString();
			needGoldText.text = DataManager.GetNeedGoldforStrengthen().ToString();
		}
		else if(DataManager.CharaType == Constants.CharaNum.SELL){
			// Sale gold is the sum of Price over the selection; for example, two characters priced
			// 300 and 500 show 800.
			selesGoldText.text = DataManager.SelectMaterialCharaList.Sum(c => c.Price).ToString();
		}

		bool isMaterialSelected = DataManager.SelectMaterialCharaList.Count > 0;
		// OK is interactable only while at least one material is selected.
		ComUtil.ButtonInteractableWithText(okButton, isMaterialSelected , "Text");

		int getCharaNum = DataManager.UserPawnFindByUserResponse.UserPawnList.Count;
		int charaMaxNum = DataManager.UserLookupResponse.PawnCapacityMax;

		// Shows the owned count over the capacity; for example, 37 owned with room for 100 shows
		// "37 / 100".
		charaCountText.text = string.Format("{0} / {1}",getCharaNum,charaMaxNum);
	}

	protected override void Start(){
		base.Start();
	}

	protected override void Update(){
		base.Update();
	}
		
	public override void ScrollLock()
	{
		if (tableView != null)
		{
			tableView.LockScroll(1f);
		}
	}
		
	public override void ScrollUnlock()
	{
		if (tableView != null)
		{
			tableView.UnlockScroll();
		}
	}

	/// <summary>
	/// Re-sorts the shared pawn list, then refreshes the label, rebuilds the rows in the new order
	/// and resets the table position.
	/// </summary>
	private void SortUserChara(){
		DataManager.SortUserPawn();
		SetSortTitle();
		if (tableView != null){
			tableView.LoadData();
			tableView.ResetPosition();
		}
	}

	/// <summary>
	/// Called by the table controller after each selection change, so the totals and the OK button
	/// follow the list.
	/// </summary>
	public void OnPressCell(){
		SoundManager.PlaySE(SeNum.UI_TAP);
		SetCondition();
	}
		
	public void ClickOkButton(){
		SoundManager.PlaySE(SeNum.UI_TAP);
		// In STRENGTHEN mode the selection stays in DataManager when popping, and the scroll
		// position is saved so that it can be restored on return.
		if (DataManager.CharaType == Constants.CharaNum.STRENGTHEN){
			DataManager.StoreTableViewStartPosition(tableView.StorePosition());
			DataManager.StoreTableViewAnchoredPosition(tableView.StoreAnchoredPosition());

			if (navigationScript != null){
				navigationScript.PopCanvas();
			}
		}
		else if (DataManager.CharaType == Constants.CharaNum.SELL){
			ConfirmSell();
		}
	}

	public void GotoCharaDetail(){
		if (navigationScript != null){
			// The scroll position is saved before navigating so that SetCharaData can restore it
			// on return.
			DataManager.StoreTableViewStartPosition(tableView.StorePosition());
			DataManager.StoreTableViewAnchoredPosition(tableView.StoreAnchoredPosition());

			navigationScript.OnTappedButtonCharaDetail();
		}
	}

	private void ConfirmSell(){
		// Declared before Show so the delegates can capture it; they run later, on button presses,
		// after the assignment.
		ModalConfirmCharaSell modal = null;
		modal = ModalConfirmCharaSell.Show(new ModalBaseOptions {
			useAutoClose = false,
			negativeButtonDelegate = () =>{

		if(modal != null) modal.CloseTransition(() => {});
			},
		positiveButtonDelegate = () =>
		{

			// Sends the user pawn id of every selected character in one request.
			var pawnIdList = DataManager.SelectMaterialCharaList.Select(c => c.UserPawn.id.Value).ToList();

			new SellProcedures(this).AddPawnIdList(pawnIdList)
				.Start((messageList, IsError) =>
					{
						// On error nothing changes and the confirm modal stays open.
						if(IsError) return;

						// The count and gold are read before removeSelectedChara clears the
						// selection; read afterwards, both would be 0.
						int sellCharaCount = DataManager.SelectMaterialCharaList.Count;
						int goled = DataManager.SelectMaterialCharaList.Sum(c => c.Price);

						if (tableView != null){
							// Clears the selection and rebuilds the rows from the pawn list.
							tableView.removeSelectedChara();
						}

						if (navigationScript != null){
							navigationScript.UpdatePlayerStatus();
						}

                        // With the selection now empty, the sale gold shows 0 and OK is disabled.
                        SetCondition();
						
						/* キャラお別れしました！モーダル */
						ModalCommon.ShowSoldChara(
							sellCharaCount,
							goled,
							new ModalCommonOptions {
								closeButtonDelegate = () => {
									// Closing the result modal also closes the confirm modal,
									// which stayed open because useAutoClose is false.
									modal.CloseTransition(()=>{});
								}
							}
						);
		});
			}
		});

	}
}

/// <summary>
/// One table row holds up to five characters and is filled by
/// SelectMaterialCharaTableViewController.LoadData.
/// </summary>
public class SelectMaterialCharaItemData {

	public List<CharaInfo> materialCharaInfoList;	
}
