/*
 * Drives the home screen. It has six menu buttons mapped to HomeButtonNum and throttled like the
 * other menu screens, plus mission and present badges and a banner carousel. Init shows the banner
 * area only when the scroll view loads at least one banner. Start runs a coroutine that advances
 * the carousel every three seconds. Tapping the banner sends the current banner's link type and
 * information id to the navigation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

/// <summary>
/// ホーム画面
/// </summary>
public class Home : CanvasBase {

	public enum HomeButtonNum {
		MISSON = 0,
		QUEST,
		MULTI,
		INFORMATION,
		PRESENT,
		OPTION,
	}

	[SerializeField] private Button buttonMission, buttonQuest, buttonMulti, buttonInformation, buttonPresent, buttonOption;
	[SerializeField] private GameObject missionBadge;
	[SerializeField] private GameObject presentBadge;

	// バナー
	[SerializeField] private HomeBannerScrollViewController scrollView;
	[SerializeField] private GameObject bannerObject;

	protected override void Awake() {
		base.Awake();
		InitButton();
	}

	protected override void Start() {
		base.Start();
		StartCoroutine(BannerAutoScroll());
	}

	protected override void Update() {
		base.Update();
	}

	public override void Init() {
		bannerObject.SetActive(scrollView.LoadData() > 0);
		if (DataManager.UserDataBadgeResponse != null) {
			// The mission badge shows the daily and all-time clear counts added together. With no
			// badge response, both badges stay as they were.
			ComUtil.BadgeDisplay(missionBadge, DataManager.UserDataBadgeResponse.MissionDailyClearCount + DataManager.UserDataBadgeResponse.MissionAllClearCount);
			ComUtil.BadgeDisplay(presentBadge, DataManager.UserDataBadgeResponse.PresentCount);
		}
	}

	private void InitButton() {
		var buttons = new Dictionary<HomeButtonNum, Button> {
			{ HomeButtonNum.MISSON, buttonMission },
			{ HomeButtonNum.QUEST, buttonQuest },
			{ HomeButtonNum.MULTI, buttonMulti },
			{ HomeButtonNum.INFORMATION, buttonInformation },
			{ HomeButtonNum.PRESENT, buttonPresent },
			{ HomeButtonNum.OPTION, buttonOption },
		};
		foreach (var pair in buttons) {
			HomeButtonNum num = pair.Key;
			pair.Value.OnClickAsObservable()
				.ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME))
				.Subscribe(_ => OnTappedHomeButton(num));
		}
	}

	public void OnTappedHomeButton(HomeButtonNum num) {
		SoundManager.PlaySE(SeNum.UI_TAP);
		if (navigationScript != null) {
			navigationScript.OnTappedButtonHome(num);
		}
	}

	/// <summary>
	/// 表示中のバナーのリンク先へ
	/// </summary>
	public void OnTappedBanner() {
		// id is null when no banners are loaded, and then the tap does nothing, not even the
		// sound.
		int? id = scrollView.CurrentInformationId;
		if (navigationScript != null && id != null) {
			SoundManager.PlaySE(SeNum.UI_TAP);
			navigationScript.OnTappedBanner(
				DataManager.InformationGetResponse.InternalLinkTypeWithId(id),
				DataManager.InformationGetResponse.InformationInternalLinkInformationIdWithId(id));
		}
	}

	/// <summary>
	/// バナーの自動スクロール処理
	/// </summary>
	public IEnumerator BannerAutoScroll() {
		// The loop has no exit; it ends only when the coroutine stops, for example when the
		// GameObject is deactivated or destroyed.
		while (true) {
			yield return new WaitForSeconds(3f);
			scrollView.AutoScroll();
		}
	}

	public void OnClickLeftArrowButton() {
		scrollView.PageMove(1);
	}

	public void OnClickRightArrowButton() {
		scrollView.PageMove(-1);
	}
}
