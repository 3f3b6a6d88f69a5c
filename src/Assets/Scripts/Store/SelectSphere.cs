/*
 * Hosts the sphere list screen for the LIST, SELL and EQUIPMENT modes held in
 * DataManager.SphereType. It sets the mode title and the owned-over-capacity counter, and sends
 * its scroll lock calls to SelectSphereTableViewController, which loads its rows in its own Start.
 * The controller calls back into OnPressCell after a sale and into OnClickSphereButton after an
 * equip or release request succeeds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SelectSphere : CanvasBase
{
	/* UI */
	[SerializeField]
	private Text sphereCountText;

	/// <summary>
	/// Found in Awake; all scroll locking goes through it.
	/// </summary>
	private SelectSphereTableViewController tableView;
		
	protected override void Awake()
	{
		base.Awake();

		tableView = transform.FindDeep("TableView", false).gameObject.GetComponent<SelectSphereTableViewController>();
		// Starts locked with the value 1f, the same call ScrollLock makes.
		tableView.LockScroll(1f);
		
	}

	public override void Init()
	{
		InitUI();
	}

	private void InitUI(){
		SetTitle();
		SetCondition();
	}
		
	protected override void Start(){
		base.Start();
	}
		
	protected override void Update(){
		base.Update();
	}
		
	public override void ScrollLock(){
		if (tableView != null){
			tableView.LockScroll(1f);
		}
	}
		
	public override void ScrollUnlock(){
		if (tableView != null){
			tableView.UnlockScroll();
		}
	}

	/// <summary>
	/// Called after a successful equip or release request; in EQUIPMENT mode it returns to the
	/// previous canvas.
	/// </summary>
	public void OnClickSphereButton(){
		if(DataManager.SphereType == Constants.SphereNum.LIST){
			
		}
		else if (DataManager.SphereType == Constants.SphereNum.SELL){

		}
		else if(DataManager.SphereType == Constants.SphereNum.EQUIPMENT){
			if(navigationScript != null){
				navigationScript.PopCanvas();
			}
		}
	}
	
	/// <summary>
	/// Called after a sphere sale so that the player status and the counter are refreshed.
	/// </summary>
	public void OnPressCell(){
		SoundManager.PlaySE(SeNum.UI_TAP);
		if(navigationScript != null){
			navigationScript.UpdatePlayerStatus();
		}
		SetCondition();
	}

	//タイトル
	protected override void SetTitle(){
		// The title is set only when titleObject exists, and only for the three listed modes.
		if(titleObject != null){
			Text title = titleObject.transform.Find("WindowTitle/TextTitle").GetComponent<Text>();
			if (DataManager.SphereType == Constants.SphereNum.LIST){
				title.text = "スフィア一覧";
			}
			else if (DataManager.SphereType == Constants.SphereNum.SELL){
				title.text = "スフィア売却";
			}
			else if (DataManager.SphereType == Constants.SphereNum.EQUIPMENT){
				title.text = "スフィア装備";
			}
		}

	}
	
	/// <summary>
	/// Shows owned spheres over capacity; for example, 12 owned with room for 50 shows "12 / 50".
	/// </summary>
	public void SetCondition(){
		int getSphereNum = DataManager.UserSphereFindByUserResponse.UserSphereList.Count;
		int sphereMaxNum = DataManager.UserLookupResponse.SphereCapacityMax;
		
		sphereCountText.text = string.Format("{0} / {1}",getSphereNum,sphereMaxNum);
	}
}

/// <summary>
/// One table row holds up to two spheres, and in EQUIPMENT mode it may start with a placeholder
/// whose sphere_id is -1.
/// </summary>
public class SelectSphereItemData {

	public List<Dorroto.PriveFenClient.Sdk.Model.UserBox_UserSphere_TableJson> selectSphereInfoList;
}
