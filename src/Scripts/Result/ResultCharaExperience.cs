/*
 * Shows the characters' experience results in a ResultTableViewController. Awake registers
 * EndExperienceAnimation as the count-up callback and locks scrolling. When the slide-in
 * completes, scrolling unlocks and the count-up starts. When it ends, isAnimating is cleared and a
 * limit-max modal may appear. Closing it reopens another while the table still reports a limit-max
 * pawn, otherwise it advances the stage-1 tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ResultCharaExperience : CanvasResultBase
{
	private ResultTableViewController tableView;

	public ResultCharaExperience() : base()
	{

	}

	// Use this for initialization
	protected override void Awake ()
	{
		base.Awake();
		tableView = GameObjectHelper.FindDeep(transform, "TableView").gameObject.GetComponent<ResultTableViewController>();
		tableView.CallBackCountUp(EndExperienceAnimation);
		tableView.LockScroll();
	}

	protected override void Start ()
	{
		base.Start();
	}

	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();
	}

	public override void CancelAnimation()
	{
		tableView.CancelCountUp();
	}

	protected override void CompleteSlideInHandler()
	{
		isMovementAnimating = false;

		if (tableView != null)
		{
			tableView.UnlockScroll();

			tableView.StartCountUp();
		}
	}

	private void EndExperienceAnimation()
	{
		isAnimating = false;

		if (tableView.ExistLimitMaxPawn())
		{
			ShowLimitMaxBonus();
		}
	}

	private void ShowLimitMaxBonus()
	{
		// Fallback texts, kept when the table's dictionary lacks a name or bonus key.
		string name = "キャラクター名";
		string bonus = "HP+10%";
		Dictionary<string, string> dic = tableView.LimitMaxPawn();

		if (dic.ContainsKey("name"))
		{
			name = dic["name"];
		}
		if (dic.ContainsKey("bonus"))
		{
			bonus = dic["bonus"];
		}

		ModalCommonOptions options = new ModalCommonOptions() {
			closeButtonDelegate = () => {
				if (tableView.ExistLimitMaxPawn())
				{
					ShowLimitMaxBonus();
				}
				else if (DataManager.IsTutorial && DataManager.TutorialNum == Constants.TutorialNum.STAGE_1)
				{
					ModalTutorial.ShowBattle1_14();
				};
			}
		};
		ModalCommon.ShowCompleteLimit(name, bonus, options);
	}
}
