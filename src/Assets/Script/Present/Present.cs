/*
 * Shows the present box and accepts presents. Init, and each close of the last result dialog,
 * rebuild the list from UserPresentFindByUserExResponse. Accepting one cell, or the whole
 * RecieveIdList, runs AcceptPresentProcedures and refreshes the player status. It then shows what
 * came in and what could not be received, the second dialog opening when the first closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Net;

/// <summary>
/// プレゼントボックス
/// </summary>
public class Present : CanvasBase {

	[SerializeField] private PresentTableViewController tableView;
	// 全て受け取るボタン
	[SerializeField] private Button allRecieveButton;
	// プレゼントが無い時の表示
	[SerializeField] private GameObject noPresentObject;

	protected override void Awake() {
		base.Awake();
		allRecieveButton.onClick.AddListener(OnPressAllReceiveButton);
	}

	public override void Init() {
		SetUpList();
	}

	public override void ScrollLock() {
		tableView.LockScroll();
	}

	public override void ScrollUnlock() {
		tableView.UnlockScroll();
	}

	private void SetUpList() {
		// With no presents, the empty notice shows and the accept-all button is made
		// non-interactable.
		int count = DataManager.UserPresentFindByUserExResponse.Count;
		noPresentObject.SetActive(count == 0);
		ComUtil.ButtonInteractableWithText(allRecieveButton, count > 0);
		// Cells are destroyed and the scroll is reset first, so the list is built from scratch
		// each time.
		tableView.ResetCellsAndPosition();
		tableView.LoadData();
	}

	/// <summary>
	/// 古いものから20件まで受け取る
	/// </summary>
	public void OnPressAllReceiveButton() {
		AcceptPresent(DataManager.UserPresentFindByUserExResponse.RecieveIdList);
	}

	public void OnPressCell(int id) {
		AcceptPresent(new List<int>() { id });
	}

	private void AcceptPresent(List<int> list) {
		// An empty list sends no request and plays no sound.
		if (list.Count <= 0) {
			return;
		}
		SoundManager.PlaySE(SeNum.UI_TAP);
		new AcceptPresentProcedures(this)
			.AddAcceptPresentList(list)
			.Start(delegate(List<Message> messageList, bool IsError) {
				if (IsError) {
					return;
				}
				if (navigationScript != null) {
					navigationScript.UpdatePlayerStatus();
				}
				ShowAcceptResult();
			});
	}

	/// <summary>
	/// 受け取った物、所持数上限で受け取れなかった物を表示する
	/// </summary>
	private void ShowAcceptResult() {
		var response = DataManager.UserPresentAcceptResponse;
		var received = new List<string>();
		AddReward(received, Constants.PresentTypeNum.GOLD, response.SumGold);
		AddReward(received, Constants.PresentTypeNum.CRYSTAL, response.SumCrystal);
		AddReward(received, Constants.PresentTypeNum.BP, response.SumBp);
		// Characters and spheres are listed by name, one line per item, rather than as a summed
		// amount.
		if (response.PawnCount > 0) {
			response.PawnList.ForEach(c => received.Add(TextUtil.TextYellow(new CharaInfo(c.id).CharaName)));
		}
		if (response.SphereCount > 0) {
			response.SphereList.ForEach(c => received.Add(TextUtil.TextYellow(new SphereInfo(c.id).SphereName)));
		}
		AddReward(received, Constants.PresentTypeNum.COUPON, response.CouponCount);

		var failed = new List<string>();
		AddReward(failed, Constants.PresentTypeNum.GOLD, response.ErrorSumGold);
		AddReward(failed, Constants.PresentTypeNum.CRYSTAL, response.ErrorSumCrystal);
		AddReward(failed, Constants.PresentTypeNum.BP, response.ErrorSumBp);
		AddReward(failed, Constants.PresentTypeNum.CHARA, response.ErrorPawnCount);
		AddReward(failed, Constants.PresentTypeNum.SPHERE, response.ErrorSphereCount);

		// The failure dialog closes into SetUpList; with no failures, the list is rebuilt at once.
		// If only gold was received, one dialog shows and then the list is rebuilt.
		System.Action showFailed = () => {
			if (failed.Count > 0) {
				ModalCommon.ShowFailReceivePresent("プレゼント", string.Join("\n", failed), "受け取れませんでした。", new ModalCommonOptions() {
					closeButtonDelegate = SetUpList
				});
			} else {
				SetUpList();
			}
		};
		if (received.Count > 0) {
			ModalCommon.ShowCompleteReceive("プレゼント", string.Join("\n", received), new ModalCommonOptions() {
				closeButtonDelegate = () => showFailed()
			});
		} else {
			showFailed();
		}
	}

	private void AddReward(List<string> list, Constants.PresentTypeNum type, int amount) {
		// Zero or negative amounts add no line, so a result with nothing received goes straight to
		// the failure step.
		if (amount > 0) {
			list.Add(TextUtil.TextYellow(Constants.PresentTitleResDictonary[type]) + TextUtil.TextWhite(":" + amount));
		}
	}
}
