/*
 * Builds the sphere table and carries out what a tap means in each DataManager.SphereType mode.
 * LoadData splits the user's spheres into rows of two and, in EQUIPMENT mode, puts a remove
 * placeholder first. OnPressCell opens a detail modal in LIST mode and a sell confirmation in SELL
 * mode. In EQUIPMENT mode it releases, equips directly or asks for confirmation first. Every equip
 * path ends in SetSphereRequest with both slot ids of DataManager.Select_Sphere, where 0 means
 * empty; on success the selected pawn is refreshed and SelectSphere takes over.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using FastScrollerDemo;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

[RequireComponent(typeof(ScrollRect))]
public class SelectSphereTableViewController : TableViewController<SelectSphereItemData>
{

    [SerializeField]
	private SelectSphere selectSphere;

    /// <summary>
    /// Spheres per row; this matches the cell's MAX_ROW_NUM.
    /// </summary>
    private static readonly int ROW_NUM = 2;

    //データを集計して、tableviewを表示する
    private void LoadData(){
		tableData.Clear ();
		tableData = new List<SelectSphereItemData>();

		List<UserBox_UserSphere_TableJson> dataList = DataManager.UserSphereFindByUserResponse.UserSphereList;

		SelectSphereItemData itemData = null;

		// When Select_Sphere.Sphere is set, a placeholder with sphere_id -1 takes the first cell,
		// and OnPressCell treats a negative sphere_id as a remove.
		if(DataManager.SphereType == Constants.SphereNum.EQUIPMENT){
			if(DataManager.Select_Sphere.Sphere != null){
				UserBox_UserSphere_TableJson sphere = new UserBox_UserSphere_TableJson{
					sphere_id = -1
				};

				itemData = new SelectSphereItemData();
				itemData.selectSphereInfoList = new List<UserBox_UserSphere_TableJson>();
				itemData.selectSphereInfoList.Add(sphere);
			}
		}


		// Fills rows of two, so with the placeholder and 3 spheres the rows are [placeholder, s0]
		// and [s1, s2].
		for(int i=0; i<dataList.Count; i++){
         
			if (itemData == null) {
				itemData = new SelectSphereItemData();
				itemData.selectSphereInfoList = new List<UserBox_UserSphere_TableJson>();
			}
			itemData.selectSphereInfoList.Add(dataList[i]);
						
			//もしいっぱいになったら、もしくはもう無くなったら一行終了
			if (itemData.selectSphereInfoList.Count == ROW_NUM || i == dataList.Count - 1) {
				tableData.Add(itemData);
				itemData = null;
			}
		}
		UpdateContents();
	}
		
	protected override float CellHeightAtIndex(int index){
		return base.CellHeightAtIndex (index) + 8f;
    }

    protected override void Awake()
    {
        base.Awake();

		
    }

    /// <summary>
    /// The rows are first loaded here, after base.Start.
    /// </summary>
    protected override void Start(){
		base.Start();
        //データを集計して、tableviewを表示する
         LoadData();
    }

    //スフィアがタップされた
    public void OnPressCell(UserBox_UserSphere_TableJson sphere){

		//キャラを見つける
		CharaInfo pawn = DataManager.CheckSphereEquipedCharaWithSphere(sphere);
         
		// pawn is the character that DataManager reports as holding the tapped sphere, and every
		// mode passes it on or tests it.
		if(DataManager.SphereType == Constants.SphereNum.LIST){
			DetailSphere(pawn, sphere);
			return;
		}
		else if(DataManager.SphereType == Constants.SphereNum.SELL){
			SellSphere(pawn, sphere);
			return;
		}
		else if(DataManager.SphereType == Constants.SphereNum.EQUIPMENT){
						
			//「はずす」の場合
			if(sphere.sphere_id < 0){
				// The placeholder clears the edited slot.
				ReleaseSphere();
				return;
			}


			//同じスロットカテゴリーを検索
			UserBox_UserSphere_TableJson sameSphere = DataManager.Select_Sphere.CheckEquipedSameCategory(sphere);
			// sameSphere is a sphere of the same category already on the selected character. If a
			// character also holds the tapped sphere, that is confirmed first and the
			// same-category confirmation follows; otherwise only the same-category confirmation
			// runs.
			if (sameSphere != null) {
				if (pawn != null) {
					ConfirmOtherCharaEquip(pawn, sphere, true);
				}
				else {
					ConfirmSameCategoryEquip(sameSphere, sphere);
				}
				return;
			}
			else {
				// Without a category clash, a sphere held by a character still needs confirmation,
				// and a free sphere is equipped at once.
				if (pawn != null) {
					ConfirmOtherCharaEquip(pawn, sphere, false);
					return;
				}
				else {
					SetSphere(sphere);
				}
			}
				
		}
		// Reached only by the direct-equip path or an unlisted mode, since every other branch
		// returns.
		GFTLog.D ("SphereNo = " + sphere.id, true);

    }

	//スフィア外し解除
	private void ReleaseSphere(){

		// Sets the edited slot to 0 and keeps the other slot; for example, editing Slot2 with 15
		// in Slot1 sends (15, 0).
		int sphere1 = 0;
		int sphere2 = 0;

		if(DataManager.Select_Sphere.SlotNo == SphereInfo.SlotNum.Slot1){
			sphere1 = 0;
			sphere2 = DataManager.Select_Sphere.UserSphere2;
		}
		else{
			sphere1 = DataManager.Select_Sphere.UserSphere1;
			sphere2 = 0;
		}

		SetSphereRequest(sphere1, sphere2);

	}

	private void SetSphere(UserBox_UserSphere_TableJson sphere){	//スフィアの装着
		// Puts the tapped sphere's id in the edited slot and keeps the other; for example, editing
		// Slot1 with 9 tapped and 22 in Slot2 sends (9, 22).
		int sphere1 = 0;
		int sphere2 = 0;

		if(DataManager.Select_Sphere.SlotNo == SphereInfo.SlotNum.Slot1){
			sphere1 = sphere.id.Value;
			sphere2 = DataManager.Select_Sphere.UserSphere2;
		}
		else{
			sphere1 = DataManager.Select_Sphere.UserSphere1;
			sphere2 = sphere.id.Value;
		}
		SetSphereRequest(sphere1, sphere2);

	}

	private void ConfirmOtherCharaEquip(CharaInfo userPawn , UserBox_UserSphere_TableJson sphere, bool isSameCategory){

		ModalConfirmSphereEquip modal = null;
		// useAutoClose is false, so the modal stays open until a button or a successful request
		// closes it.
		modal = ModalConfirmSphereEquip.ShowWithSameChara(new ModalConfirmSphereEquipOptions{	//まったく同じクラス
			useAutoClose = false,
			sphere = sphere,
			currentSphereTitleText = "装備キャラ",
			currentSphereBodyText = userPawn.CharaName,
			negativeButtonDelegate = () => {
												
				if(modal != null) modal.CloseTransition(() => {});
			},	
			positiveButtonDelegate = () => {
				// With a category clash, this modal closes first and the same-category
				// confirmation opens from its close callback, after looking up the clashing sphere
				// again.
				if(isSameCategory){
					if(modal != null){
						modal.CloseTransition(() => {
							ConfirmSameCategoryEquip(
								DataManager.Select_Sphere.CheckEquipedSameCategory(sphere),
								sphere
							);
						});
					}
				}
				else{
					int sphere1 = 0;
					int sphere2 = 0;

					if(DataManager.Select_Sphere.SlotNo == SphereInfo.SlotNum.Slot1){
						sphere1 = sphere.id.Value;
						sphere2 = DataManager.Select_Sphere.UserSphere2;
					}
					else{
						sphere1 = DataManager.Select_Sphere.UserSphere1;
						sphere2 = sphere.id.Value;
					}
					// Passing the modal lets SetSphereRequest close it only on success; on error
					// it stays open.
					SetSphereRequest(sphere1, sphere2, modal);
				}
			}
		});
	}

	private void ConfirmSameCategoryEquip(UserBox_UserSphere_TableJson userSphere, UserBox_UserSphere_TableJson sphere){

							
		ModalConfirmSphereEquip modal = null;
		modal = ModalConfirmSphereEquip.ShowWithSameCategory(new ModalConfirmSphereEquipOptions{
			useAutoClose = false,
			sphere = sphere,
			currentSphereTitleText = "装備スフィア",
			currentSphereBodyText = userSphere.sphere.data.detail,
			negativeButtonDelegate = () => {
												
				if(modal != null) modal.CloseTransition(() => {});
			},	
			positiveButtonDelegate = () => {
				int sphere1 = 0;
				int sphere2 = 0;

				// Finds the slot that holds the same-category sphere.
				SphereInfo.SlotNum slotNum =DataManager.Select_Sphere.CheckEquipedSameCategorySlot(sphere);
				        
				// If the clash is in the edited slot, the new sphere replaces it and the other
				// slot is kept.
				if(slotNum == DataManager.Select_Sphere.SlotNo){	//ボタンを同じだった場合
					if(DataManager.Select_Sphere.SlotNo == SphereInfo.SlotNum.Slot1){    
						sphere1 = sphere.id.Value;
						sphere2 = DataManager.Select_Sphere.UserSphere2;
					}
					else{     
						sphere1 = DataManager.Select_Sphere.UserSphere1;
						sphere2 = sphere.id.Value;
					}
				}
				else{
					// If the clash is in the other slot, that slot is emptied and the new sphere
					// goes into the edited slot; for example, editing Slot1 with the clash in
					// Slot2 sends (new, 0).
					if(DataManager.Select_Sphere.SlotNo == SphereInfo.SlotNum.Slot1){    
						sphere1 = sphere.id.Value;
						sphere2 = 0;
					}
					else{    
						sphere1 = 0;
						sphere2 = sphere.id.Value;
					}
				}

				SetSphereRequest(sphere1, sphere2, modal);
				
			}
		});

	}

		
	/// <summary>
	/// Sends both slot ids, with 0 for an empty slot. On error nothing happens. On success the
	/// selected pawn is refreshed and SelectSphere handles the return, after the modal's close
	/// transition when a modal was given.
	/// </summary>
	private void SetSphereRequest(int sphere1, int sphere2, ModalBase modal = null) {

		new SetSphereProcedures(this).AddSphere(
                         sphere1, sphere2)
                         .Start(
                                 (messageList, isError) => {
									 if (isError) {
                                         return;
                                     }

									 if (modal != null) {
										 modal.CloseTransition(() => {
                                             if (selectSphere != null) {
												UpdateUserPawn();
												selectSphere.OnClickSphereButton();
                                             }
										});
									 }else{
										if (selectSphere != null) {
											UpdateUserPawn();
											selectSphere.OnClickSphereButton();
									    }
									 }


                                                }
                                );

     }

	private void DetailSphere(CharaInfo userPawn, UserBox_UserSphere_TableJson sphere){
		ModalDetailSphere.Show(new ModalDetailSphereOptions {	//スフィア詳細モーダル
			pawn = userPawn,
			sphere = sphere
		});
	}

	private void SellSphere(CharaInfo userPawn, UserBox_UserSphere_TableJson sphere){
		ModalConfirmSellSphere modal = null;
		modal = ModalConfirmSellSphere.Show(new ModalConfirmSellSphereOptions {
			pawn = userPawn,
			sphere = sphere,
			useAutoClose = false,
			negativeButtonDelegate = () => {
												  
				if(modal != null) modal.CloseTransition(() => {});
			},
		positiveButtonDelegate = () => {

			// A single user sphere id goes into the list the sell request takes.
			List<int> sphereIdList = new List<int>{
					sphere.id.Value		//userSphereId
			};

			new SellSphereProcedures(this).AddId(sphereIdList)
									.Start( (messageList, isError) => {
											// On error the confirm modal stays open.
											if(isError) return;

											// The gold shown comes from the sphere's own gold_add
											// status.
											var goled = sphere.sphere.data.status.gold_add;
							
											//売却情報
											ModalCommon.ShowSoldSphere(
											goled.Value,
											new ModalCommonOptions {
												closeButtonDelegate = () => {
													// Closing the result modal also closes the confirm
													// modal, then refreshes the counter, reloads the
													// rows and resets the scroll position.
													if(modal != null){
														modal.CloseTransition(() => {
															if(selectSphere != null){
																selectSphere.OnPressCell();
																LoadData();
			                                                   ResetPosition();
															}
														});
													}
												}
											}
											);
									});
			
		}

		});

	}

	/// <summary>
	/// Refreshes DataManager's selected pawn after an equip change.
	/// </summary>
	private void UpdateUserPawn(){
		DataManager.UpdateSelectPawn();
	}

	/// <summary>
	/// Applies a slot pair to Select_Pawn, treating 0 as a release and any other value as the
	/// sphere id to equip.
	/// </summary>
	private void ChangePawnSphere(int sphere1, int sphere2){

		if(sphere1 == 0){
			DataManager.Select_Pawn.ReleaseSphere(SphereInfo.SlotNum.Slot1);
		}
		else{
			DataManager.Select_Pawn.EquipSphere(SphereInfo.SlotNum.Slot1, sphere1);
		}

		if(sphere2 == 0){
			DataManager.Select_Pawn.ReleaseSphere(SphereInfo.SlotNum.Slot2);
		}
		else{
			DataManager.Select_Pawn.EquipSphere(SphereInfo.SlotNum.Slot2, sphere2);
		}
	}

}
