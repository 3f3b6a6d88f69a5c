/*
 * Drives the main menu scene as a stack of screen ids in canvasIndexList, with one loaded canvas
 * on screen at a time. A push or pop starts the current canvas sliding out and fades the backdrop,
 * bottom bar and status panel toward the flags in canvasDictonary for the new top of the stack.
 * The slide-out callback then unloads that canvas and starts a coroutine that loads the new top,
 * either from a prefab or by reactivating a scene object of the same name, and slides it in. The
 * bar buttons stay locked from the start of a transition until that slide-in ends. At startup
 * Awake finds the scene objects and parks the bar and panel offscreen, and Start reloads data and
 * runs a chain of modals (welcome or tutorial, login bonus, information, quest resume, bonus
 * quest, limited shop) that ends in SetFirstCanvas. The tap handlers called by child screens
 * mostly run a server procedure and push a screen only from its success callback, sharing state
 * through the static DataManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using StansAssets.Animation;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.PuzzleGame;

/// <summary>
/// MonoBehaviour on the scene's navigation root; its transform is searched for the bar buttons, the
/// status panel and the player info window, so those must be its descendants.
/// </summary>
public class Navigation : PriveFenClientBaseBehaviour {

	/// <summary>
	/// Screen ids used as keys of canvasDictonary and as entries of the navigation stack. NONE (-1)
	/// only marks that no canvas has loaded yet, which sends the first transition down the
	/// direct-load branch of UnLoadAddCanvas.
	/// </summary>
	public enum CanvasNum : int {
		NONE = -1,
		HOME,
		CHARA,
		SHOP,
		GACHA,
		FRIEND,
		GIFT,
		MENU,

		QUEST,
		MULTI,
		MISSION,
		RANKING,
		BATTLE_HISTORY,
		RESQUE_REQUEST,
		BATTLE_REWARD,
		SELECT_HELPER,
		BATTLE_CONFIRM,
		SELECT_NORMAL_QUEST,
		SELECT_EVENT_QUEST,
		EDIT_PARTY,
		SELECT_CHARA,
		CHARA_DETAIL,
		SELECT_SPHERE,
		SELECT_MATERIAL,
		CHARA_STRENGTHEN,
		RESULT_STRENGTHEN,
		CHARA_EVOLUTION,
		RESULT_EVOLUTION,
		CHARA_BOOK,
		GACHA_RESULT,
		CRYSTAL_SHOP,
		LIMITED_SHOP,
		FRIEND_LIST,
		FRIEND_APPLY,
		FRIEND_SEARCH,
		GIFT_LIST,
		GIFT_DETAIL,
		GIFT_HISTORY,
		GIFT_RETURN,
		GIFT_RESULT,
		EDIT_PROFILE,
		PRESENT,
		OPTION,
		TAKEOVER,
		HELP,
		HOW_TO_PLAY,
		SELECT_TUTORIAL_QUEST,
	}

	/// <summary>
	/// Backdrop selector: BASE is the flat image under canvasBg, WORLD is the sphere with its sky
	/// image. NONE is only the starting value of currentBgIndex before the first screen records its
	/// backdrop.
	/// </summary>
	public enum BgNum : int {
		NONE = -1,
		BASE,
		WORLD,
	}

	/// <summary>
	/// One row of the screen table: which prefab to load and which backdrop, bottom bar and status
	/// panel state the screen wants while it is shown.
	/// </summary>
	struct CanvasInfo {
		public CanvasNum canvasNum;
		public BgNum bgNum;
		/// <summary>
		/// The name is also matched against root object names in LoadInstance and CallbackSlideout,
		/// so a screen placed in the scene ahead of time must carry exactly this name.
		/// </summary>
		public string canvasName;
		public string canvasPath;
		/// <summary>
		/// Both flags are compared with currentEnableNavi and currentEnableStatusPanel, and the bar
		/// or panel is animated only when the value changes between two screens.
		/// </summary>
		public bool enableNavi;
		public bool enableStatusPanel;
		public CanvasInfo(CanvasNum _canvasNum, string _canvasName, string _canvasPath, BgNum _bgNum, bool _enableNavi, bool _enableStatusPanel) {
			canvasNum = _canvasNum;
			canvasName = _canvasName;
			canvasPath = _canvasPath;
			bgNum = _bgNum;
			enableNavi = _enableNavi;
			enableStatusPanel = _enableStatusPanel;
		}
	}

	/// <summary>
	/// Maps bar button GameObject names to navigation ids. It is read both ways:
	/// InitNavigationButton finds the name for each id, while GlobalNavigation and UnlockNaviButton
	/// look up by button.name, so every bar button's name must be a key here or the indexer throws
	/// KeyNotFoundException.
	/// </summary>
	private Dictionary<string, Constants.GlobalNaviNum> naviButtonDictonary = new Dictionary<string, Constants.GlobalNaviNum> () {
		{ "ButtonHome", Constants.GlobalNaviNum.HOME },
		{ "ButtonChara", Constants.GlobalNaviNum.CHARA },
		{ "ButtonShop", Constants.GlobalNaviNum.SHOP },
		{ "ButtonGacha", Constants.GlobalNaviNum.GACHA },
		{ "ButtonFriend", Constants.GlobalNaviNum.FRIEND },
		{ "ButtonGift", Constants.GlobalNaviNum.GIFT },
	};

	/// <summary>
	/// Table of every screen: every CanvasNum except NONE has a row. Only HOME uses the WORLD
	/// backdrop; CHARA_DETAIL hides just the bar, and GACHA_RESULT and GIFT_RESULT hide both the
	/// bar and the status panel.
	/// </summary>
	private Dictionary<CanvasNum, CanvasInfo> canvasDictonary = new Dictionary<CanvasNum, CanvasInfo>() {
		{ CanvasNum.HOME, new CanvasInfo(CanvasNum.HOME, "CanvasHome", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasHome", BgNum.WORLD, true, true) },
		{ CanvasNum.CHARA, new CanvasInfo(CanvasNum.CHARA, "CanvasChara", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasChara", BgNum.BASE, true, true) },
		{ CanvasNum.SHOP, new CanvasInfo(CanvasNum.SHOP, "CanvasShop", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasShop", BgNum.BASE, true, true) },
		{ CanvasNum.GACHA, new CanvasInfo(CanvasNum.GACHA, "CanvasGacha", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasGacha", BgNum.BASE, true, true) },
		{ CanvasNum.FRIEND, new CanvasInfo(CanvasNum.FRIEND, "CanvasFriend", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasFriend", BgNum.BASE, true, true) },
		{ CanvasNum.GIFT, new CanvasInfo(CanvasNum.GIFT, "CanvasGift", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasGift", BgNum.BASE, true, true) },
		{ CanvasNum.MENU, new CanvasInfo(CanvasNum.MENU, "CanvasMenu", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasMenu", BgNum.BASE, true, true) },

		{ CanvasNum.QUEST, new CanvasInfo(CanvasNum.QUEST, "CanvasQuest", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasQuest", BgNum.BASE, true, true) },
		{ CanvasNum.MULTI, new CanvasInfo(CanvasNum.MULTI, "CanvasMulti", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasMulti", BgNum.BASE, true, true) },
		{ CanvasNum.MISSION, new CanvasInfo(CanvasNum.MISSION, "CanvasMission", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasMission", BgNum.BASE, true, true) },
		{ CanvasNum.RANKING, new CanvasInfo(CanvasNum.RANKING, "CanvasRanking", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasRanking", BgNum.BASE, true, true) },
		{ CanvasNum.BATTLE_HISTORY, new CanvasInfo(CanvasNum.BATTLE_HISTORY, "CanvasBattleHistory", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasBattleHistory", BgNum.BASE, true, true) },
		{ CanvasNum.RESQUE_REQUEST, new CanvasInfo(CanvasNum.RESQUE_REQUEST, "CanvasResqueRequest", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasResqueRequest", BgNum.BASE, true, true) },
		{ CanvasNum.BATTLE_REWARD, new CanvasInfo(CanvasNum.BATTLE_REWARD, "CanvasBattleReward", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasBattleReward", BgNum.BASE, true, true) },
		{ CanvasNum.SELECT_HELPER, new CanvasInfo(CanvasNum.SELECT_HELPER, "CanvasSelectHelper", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasSelectHelper", BgNum.BASE, true, true) },
		{ CanvasNum.BATTLE_CONFIRM, new CanvasInfo(CanvasNum.BATTLE_CONFIRM, "CanvasBattleConfirm", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasBattleConfirm", BgNum.BASE, true, true) },
		{ CanvasNum.SELECT_NORMAL_QUEST, new CanvasInfo(CanvasNum.SELECT_NORMAL_QUEST, "CanvasSelectNormalQuest", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasSelectNormalQuest", BgNum.BASE, true, true) },
		{ CanvasNum.SELECT_EVENT_QUEST, new CanvasInfo(CanvasNum.SELECT_EVENT_QUEST, "CanvasSelectEventQuest", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasSelectEventQuest", BgNum.BASE, true, true) },
		{ CanvasNum.EDIT_PARTY, new CanvasInfo(CanvasNum.EDIT_PARTY, "CanvasEditParty", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasEditParty", BgNum.BASE, true, true) },
		{ CanvasNum.SELECT_CHARA, new CanvasInfo(CanvasNum.SELECT_CHARA, "CanvasSelectChara", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasSelectChara", BgNum.BASE, true, true) },
		{ CanvasNum.CHARA_DETAIL, new CanvasInfo(CanvasNum.CHARA_DETAIL, "CanvasCharaDetail", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasCharaDetail", BgNum.BASE, false, true) },
		{ CanvasNum.SELECT_SPHERE, new CanvasInfo(CanvasNum.SELECT_SPHERE, "CanvasSelectSphere", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasSelectSphere", BgNum.BASE, true, true) },
		{ CanvasNum.SELECT_MATERIAL, new CanvasInfo(CanvasNum.SELECT_MATERIAL, "CanvasSelectMaterialChara", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasSelectMaterialChara", BgNum.BASE, true, true) },
		{ CanvasNum.CHARA_STRENGTHEN, new CanvasInfo(CanvasNum.CHARA_STRENGTHEN, "CanvasCharaStrengthen", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasCharaStrengthen", BgNum.BASE, true, true) },
		{ CanvasNum.RESULT_STRENGTHEN, new CanvasInfo(CanvasNum.RESULT_STRENGTHEN, "CanvasResultStrengthen", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasResultStrengthen", BgNum.BASE, true, true) },
		{ CanvasNum.CHARA_EVOLUTION, new CanvasInfo(CanvasNum.CHARA_EVOLUTION, "CanvasCharaEvolution", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasCharaEvolution", BgNum.BASE, true, true) },
		{ CanvasNum.RESULT_EVOLUTION, new CanvasInfo(CanvasNum.RESULT_EVOLUTION, "CanvasResultEvolution", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasResultEvolution", BgNum.BASE, true, true) },
		{ CanvasNum.CHARA_BOOK, new CanvasInfo(CanvasNum.CHARA_BOOK, "CanvasCharaBook", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasCharaBook", BgNum.BASE, true, true) },
		{ CanvasNum.GACHA_RESULT, new CanvasInfo(CanvasNum.GACHA_RESULT, "CanvasGachaNavigation", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasGachaNavigation", BgNum.BASE, false, false) },
		{ CanvasNum.CRYSTAL_SHOP, new CanvasInfo(CanvasNum.CRYSTAL_SHOP, "CanvasCrystalShop", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasCrystalShop", BgNum.BASE, true, true) },
		{ CanvasNum.LIMITED_SHOP, new CanvasInfo(CanvasNum.LIMITED_SHOP, "CanvasLimitedShop", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasLimitedShop", BgNum.BASE, true, true) },
		{ CanvasNum.FRIEND_LIST, new CanvasInfo(CanvasNum.FRIEND_LIST, "CanvasFriendList", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasFriendList", BgNum.BASE, true, true) },
		{ CanvasNum.FRIEND_APPLY, new CanvasInfo(CanvasNum.FRIEND_APPLY, "CanvasFriendApply", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasFriendApply", BgNum.BASE, true, true) },
		{ CanvasNum.FRIEND_SEARCH, new CanvasInfo(CanvasNum.FRIEND_SEARCH, "CanvasFriendSearch", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasFriendSearch", BgNum.BASE, true, true) },
		{ CanvasNum.GIFT_LIST, new CanvasInfo(CanvasNum.GIFT_LIST, "CanvasGiftList", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasGiftList", BgNum.BASE, true, true) },
		{ CanvasNum.GIFT_DETAIL, new CanvasInfo(CanvasNum.GIFT_DETAIL, "CanvasGiftDetail", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasGiftDetail", BgNum.BASE, true, true) },
		{ CanvasNum.GIFT_HISTORY, new CanvasInfo(CanvasNum.GIFT_HISTORY, "CanvasGiftHistory", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasGiftHistory", BgNum.BASE, true, true) },
		{ CanvasNum.GIFT_RETURN, new CanvasInfo(CanvasNum.GIFT_RETURN, "CanvasGiftReturn", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasGiftReturn", BgNum.BASE, true, true) },
		{ CanvasNum.GIFT_RESULT, new CanvasInfo(CanvasNum.GIFT_RESULT, "CanvasGiftResult", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasGiftResult", BgNum.BASE, false, false) },
		{ CanvasNum.EDIT_PROFILE, new CanvasInfo(CanvasNum.EDIT_PROFILE, "CanvasEditProfile", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasEditProfile", BgNum.BASE, true, true) },
		{ CanvasNum.PRESENT, new CanvasInfo(CanvasNum.PRESENT, "CanvasPresent", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasPresent", BgNum.BASE, true, true) },
		{ CanvasNum.OPTION, new CanvasInfo(CanvasNum.OPTION, "CanvasOption", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasOption", BgNum.BASE, true, true) },
		{ CanvasNum.TAKEOVER, new CanvasInfo(CanvasNum.TAKEOVER, "CanvasTakeover", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasTakeover", BgNum.BASE, true, true) },
		{ CanvasNum.HELP, new CanvasInfo(CanvasNum.HELP, "CanvasHelp", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasHelp", BgNum.BASE, true, true) },
		{ CanvasNum.HOW_TO_PLAY, new CanvasInfo(CanvasNum.HOW_TO_PLAY, "CanvasHowToPlay", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasHowToPlay", BgNum.BASE, true, true) },
		{ CanvasNum.SELECT_TUTORIAL_QUEST, new CanvasInfo(CanvasNum.SELECT_TUTORIAL_QUEST, "CanvasSelectTutotialQuest", Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasSelectTutotialQuest", BgNum.BASE, true, true) },
	};

	/// <summary>
	/// Hover window with player details; it stays active but starts fully transparent and is shown
	/// or hidden only by alpha fades.
	/// </summary>
	private GameObject playerInfoWindow = null;
	private StatusInfo statusInfo = null;
	/// <summary>
	/// Filled by InitNavigationButton in GlobalNaviNum order, skipping NONE; the fixed indexes used
	/// in Awake and UpdateBadgeDisplay depend on that order.
	/// </summary>
	private List<Button> naviButtonArray = new List<Button> ();
	private GameObject canvasBg = null;
	private GameObject sphereBg = null;
	private GameObject imageSky = null;
	private GameObject navigation = null;
	private GameObject statusPanel = null;
	private Camera mainCamera = null;

	/// <summary>
	/// Set only when LoadInstance finishes, and cleared by CallbackSlideout, so during an async
	/// load it is null while currentCanvasIndex still holds the previous screen id.
	/// </summary>
	private GameObject currentCanvas = null;
	/// <summary>
	/// PushCanvas and PopCanvas compare against this value, which changes only once the new canvas
	/// exists, not when the stack changes.
	/// </summary>
	private CanvasNum currentCanvasIndex = CanvasNum.NONE;

	/// <summary>
	/// What is on screen now; the fade helpers compare it with the row for the top of the stack to
	/// decide whether anything has to animate.
	/// </summary>
	private BgNum currentBgIndex = BgNum.NONE;
	private bool currentEnableNavi = default(bool);
	private bool currentEnableStatusPanel = default(bool);

	/// <summary>
	/// The bar button kept non-interactable by UnlockNaviButton, marking the active tab; NONE
	/// leaves every bar button enabled on sub-screens.
	/// </summary>
	private Constants.GlobalNaviNum currentNaviButton = Constants.GlobalNaviNum.NONE;
	/// <summary>
	/// Navigation stack: the last element is the screen to show. Push appends, the PopCanvas
	/// overloads trim from the end, and tab navigation clears it.
	/// </summary>
	private List<CanvasNum> canvasIndexList = new List<CanvasNum> ();

	/// <summary>
	/// Scene objects must be found before InitDisplay, which moves the bar and panel, and
	/// InitNavigationButton must run before the naviButtonArray[0] access below.
	/// </summary>
	private void Awake() {
		GiftServiceBehaviour giftServiceBehaviour = GiftServiceBehaviour.instance;

		DataManager.InitApplicationSetting ();

		List<Transform> rootObjects = GameObjectHelper.GetRootObjects (true);

		// Each lookup matches a root object by exact name; a missing object makes Find return null
		// and the following GetComponent or FindDeep call fails.
		mainCamera = rootObjects.Find (transform => { return transform.name == "Main Camera"; }).GetComponent<Camera> ();
		canvasBg = GameObjectHelper.FindDeep (rootObjects.Find (transform => { return transform.name == "CanvasImageBG"; }), "ImageBG", true);
		sphereBg = GameObjectHelper.FindDeep (rootObjects.Find (transform => { return transform.name == "CanvasSphereBG"; }), "SphereBG", true);
		imageSky = GameObjectHelper.FindDeep (rootObjects.Find (transform => { return transform.name == "CanvasSphereBG"; }), "ImageSky", true);
		navigation = GameObjectHelper.FindDeep (transform, "Navigation", false);
		statusPanel = GameObjectHelper.FindDeep (transform, "PlayerStatus", false);
		// Parks the bar and status panel offscreen so InitFadein can slide them in with the first
		// canvas.
		InitDisplay ();

		InitNavigationButton ();
		InitPlayerInfoWindow ();

		// Starts with the bar and panel marked as visible, matching the HOME row, because
		// InitFadein brings both in without updating these flags.
		currentEnableNavi = true;
		currentEnableStatusPanel = true;
		currentNaviButton = Constants.GlobalNaviNum.HOME;
		DataManager.NaviType = Constants.GlobalNaviNum.HOME;
		DataManager.GachaType = Constants.GachaTypeNum.CRYSTAL_SINGLE;
		DataManager.IsSelectHelperChara = false;
		// Disables the first bar button to agree with currentNaviButton = HOME; this holds only
		// while HOME is the first non-NONE GlobalNaviNum value.
		naviButtonArray [0].interactable = false;
		NoahUtil.ShowBannerFlag = false;
		NoahUtil.InitGift (DataManager.user_code, null);

		SoundManager.FadeinBGM (BgmNum.HOME, true);
	}

	/// <summary>
	/// Moves the bar down by its height plus 36 and the status panel up by its height, so both sit
	/// just outside their layout positions. For a bar 120 high at y = 0 the new y is -156.
	/// </summary>
	private void InitDisplay() {
		RectTransform navigationRect = navigation.GetComponent<RectTransform> ();
		Vector2 navigationAnchoredPosition = navigationRect.anchoredPosition;
		navigationAnchoredPosition.y -= (navigationRect.sizeDelta.y + 36.0f);
		navigationRect.anchoredPosition = navigationAnchoredPosition;

		RectTransform statusPanelRect = statusPanel.GetComponent<RectTransform> ();
		Vector2 statusPanelAnchoredPosition = statusPanelRect.anchoredPosition;
		statusPanelAnchoredPosition.y += statusPanelRect.sizeDelta.y;
		statusPanelRect.anchoredPosition = statusPanelAnchoredPosition;

		// Both ratios are height over width, so the reference layout is 1280 tall by 720 wide, a
		// ratio of about 1.778.
		float nativeAspect = 1280.0f / 720.0f;
		float currentAspect = (float)Screen.height / (float)Screen.width;
		GFTLog.D ("height:" + Screen.height + ", width:" + Screen.width, true);
		// A shorter screen gets pillarboxing: at 1536 wide by 2048 tall the ratio is 1.333, rate
		// is 0.75, and the camera viewport starts at x = 0.125 with width 0.75. A taller screen
		// gets letterboxing instead: at 1125 by 2436 the ratio is about 2.165, rate is about
		// 0.821, and the viewport starts at y of about 0.09.
		if (nativeAspect > currentAspect) {
			float rate = currentAspect / nativeAspect;
			mainCamera.rect = new Rect ((1.0f - rate) * 0.5f, 0.0f, rate, 1.0f);
		} else {
			float rate = nativeAspect / currentAspect;
			mainCamera.rect = new Rect (0.0f, (1.0f - rate) * 0.5f, 1.0f, rate);
		}
	}


	/// <summary>
	/// Coroutine Start: it waits for the end of the first frame, then reloads home data and, on
	/// success, either forces a return to the title scene because master data changed, or begins
	/// the startup modal chain.
	/// </summary>
	private IEnumerator Start() {

		yield return new WaitForEndOfFrame ();

		new HomeReLoadProcedures (this) {
			displayTips = true
		}.Start (delegate(List<Message> messageList, bool IsError) {
			// On a failed reload nothing more runs: no canvas is pushed and the modal chain never
			// starts.
			if (IsError) {
				return;
			}

			if (DataManager.MasterUpdateCheckResponse.IsUpdated) {
				ModalCommon.ShowMasterUpdateCheck (new ModalCommonOptions() {
					closeButtonDelegate = () => {
						ComUtil.SceneLoad ("Title");
					}
				});
			} else {
				// Badges and the welcome chain run only after the activity indicator's fade time
				// has elapsed.
				CoroutineCommon.CallWaitForSeconds (Constants.ACTIVITY_INDICATOR_FADE_TIME, () => {
					UpdateBadgeDisplay ();
					ConfirmWelcome ();
				});
			}
		});
	}

	/// <summary>
	/// Refreshes bar badges from cached responses; each badge is touched only when its response is
	/// present, so a badge keeps its old value until data arrives. The indexes are positions in
	/// naviButtonArray.
	/// </summary>
	public void UpdateBadgeDisplay() {
		if (DataManager.FriendRequestFindByRequestListResponse != null) {
			GameObject navigationBadgeGameObject = GameObjectHelper.FindDeep (naviButtonArray [4], "NavigationBadge", true);
			ComUtil.BadgeDisplay (navigationBadgeGameObject, DataManager.FriendRequestFindByRequestListResponse.RequestCount);
		}
		if (DataManager.UserGiftCountUnreadResponse != null) {
			GameObject navigationBadgeGameObject = GameObjectHelper.FindDeep (naviButtonArray [5], "NavigationBadge", true);
			ComUtil.BadgeDisplay (navigationBadgeGameObject, DataManager.UserGiftCountUnreadResponse.UnreadCount);
		}
		if(DataManager.UserDataBadgeResponse != null){
			GameObject navigationBadgeGameObject = GameObjectHelper.FindDeep (naviButtonArray [2], "NavigationBadge", true);
			// This badge shows a fixed mark while the limited shop is valid and is given an empty
			// string otherwise.
			if(DataManager.UserDataBadgeResponse.IsValidLimitedShop){
				ComUtil.BadgeDisplay (navigationBadgeGameObject, "！");
			}else{
				ComUtil.BadgeDisplay (navigationBadgeGameObject, String.Empty);
			}
		}
	}

	/// <summary>
	/// First link of the startup chain. A new player sees the welcome modal and goes straight into
	/// the stage 1 tutorial battle; a player in the tutorial resumes at the stage stored in
	/// preferences; everyone else continues to the login bonus.
	/// </summary>
	private void ConfirmWelcome() {
		if (DataManager.IsWelcome) {
			// The saved mid-quest puzzle state is deleted before any tutorial step, so
			// ProgressionPuzzleData will not offer to resume it.
			ProgressionPuzzleData progressionPuzzleData = Resources.Load ("Puzzle/Data/ProgressionPuzzleData") as ProgressionPuzzleData;
			progressionPuzzleData.Delete ();

			// The local is declared before Show so the button delegate can capture it; the null
			// check covers a tap arriving before Show has returned and the assignment has
			// happened.
			ModalWelcome modal = null;
			modal = ModalWelcome.Show (new ModalBaseOptions () {
				useAutoClose = false,
				positiveButtonDelegate = () => {
					if (modal != null) {
						modal.CloseTransition (() => {
							// IsWelcome is cleared only after the modal has closed, so a player
							// who quits before tapping sees the welcome again.
							DataManager.IsWelcome = false;
							DataManager.TutorialStage1Setteing ();
							// Starts the tutorial quest directly; no canvas is pushed first,
							// because the scene changes to Battle once the quest request succeeds.
							OnTappedButtonStartQuest ();
						});
					}
				}
			});
		} else if (DataManager.IsTutorial) {
			ProgressionPuzzleData progressionPuzzleData = Resources.Load ("Puzzle/Data/ProgressionPuzzleData") as ProgressionPuzzleData;
			progressionPuzzleData.Delete ();

			// PrefTutorialNum is the stored tutorial stage. NONE resets the live tutorial number
			// and falls back to the normal login bonus flow.
			if (DataManager.PrefTutorialNum == Constants.TutorialNum.NONE) {
				DataManager.TutorialNum = Constants.TutorialNum.NONE;
				ConfirmLoginBonus ();
			} else if (DataManager.PrefTutorialNum == Constants.TutorialNum.STAGE_1) {
				ModalWelcome modal = null;
				modal = ModalWelcome.Show (new ModalBaseOptions () {
					useAutoClose = false,
					positiveButtonDelegate = () => {
						if (modal != null) {
							modal.CloseTransition (() => {
								DataManager.TutorialStage1Setteing ();
								OnTappedButtonStartQuest ();
							});
						}
					}
				});
			} else if (DataManager.PrefTutorialNum == Constants.TutorialNum.STAGE_2) {
				// Stage 2 applies its tutorial settings and then builds the first screen through
				// SetFirstCanvas, according to the battle type those settings leave in
				// DataManager.
				DataManager.TutorialStage2Setteing ();
				SetFirstCanvas ();
			}
		} else {
			ConfirmLoginBonus ();
		}
	}

	/// <summary>
	/// Decides whether the login bonus sequence must be shown today. The first entry of
	/// LoginBonusList supplies the access time, so the list must hold at least one element or the
	/// indexer throws.
	/// </summary>
	private void ConfirmLoginBonus() {
		Game_LoginBonus_TableJson loginBonus = DataManager.UserHistorySignInFindLoginBonusResponse.LoginBonusList [0];
		// The access time is shifted back by DATE_LOGIN_BONUS_HOUR hours before the same-day test,
		// so the day rolls over at that hour instead of midnight: with an offset of H hours, an
		// access H-1 hours after midnight still counts as the previous day.
		long loginBonusDateTime = UnixTime.ToUnixTime (UnixTime.FromUnixTime (loginBonus.access_time.Value) - new System.TimeSpan (0, Constants.DATE_LOGIN_BONUS_HOUR, 0, 0));
		if (UnixTime.IsSameDay (DataManager.login_bonus_datetime, loginBonusDateTime)) {
			ProgressionPuzzleData ();
		} else {
			// A new day stores the access time and writes preferences before the modals are shown,
			// so the bonus is treated as seen even if the app closes mid-sequence.
			DataManager.login_bonus_datetime = loginBonus.access_time.Value;
			DataManager.SavePlayerPrefs ();
			DataManager.LoginBonusDisplayIndex = 0;
			DisplayLoginBonus ();
		}
	}

	/// <summary>
	/// Shows the login bonus at LoginBonusDisplayIndex, then calls itself again from the close
	/// callback for the next entry. With three entries it shows indexes 0, 1 and 2, and then the
	/// information list.
	/// </summary>
	private void DisplayLoginBonus() {
		Game_LoginBonus_TableJson loginBonus = DataManager.UserHistorySignInFindLoginBonusResponse.LoginBonusList [DataManager.LoginBonusDisplayIndex];

		ModalLoginBonus modal = null;
		modal = ModalLoginBonus.Show (new ModalLoginBonusOptions () {
			useAutoClose = false,
			loginBonus = loginBonus,
			positiveButtonDelegate = () => {
				if (modal != null) {
					modal.CloseTransition (() => {
						DataManager.LoginBonusDisplayIndex += 1;
						// The index is incremented first and compared with the last valid index,
						// Count - 1, so the chain stops exactly after the final entry.
						if (DataManager.LoginBonusDisplayIndex > DataManager.UserHistorySignInFindLoginBonusResponse.LoginBonusList.Count - 1) {
							DisplayInformation ();
						} else {
							DisplayLoginBonus ();
						}
					});
				}
			}
		});
	}

	/// <summary>
	/// The chain continues only from the information list's negative button; any other way of
	/// closing it leaves the chain stopped.
	/// </summary>
	private void DisplayInformation() {
		ModalInformationList.Show (new ModalBaseOptions () {
			negativeButtonDelegate = () => {
				ProgressionPuzzleData ();
			}
		});
	}

	/// <summary>
	/// Offers to resume a quest saved mid-play. The method shares its name with the
	/// ProgressionPuzzleData type, and in the local declaration that name resolves to the type.
	/// </summary>
	private void ProgressionPuzzleData() {
		ProgressionPuzzleData data = Resources.Load ("Puzzle/Data/ProgressionPuzzleData") as ProgressionPuzzleData;
		// A saved quest that no longer exists in the current quest data is treated as held out of
		// period: it is deleted and the chain moves on.
		if (data.Exist ()) {
			data.Load ();
			if (IsExistQuest (data)) {
				GFTLog.D ("Navigation helperUserCode:" + data.helperUserCode, true);
				ModalCommon modal = null;
				modal = ModalCommon.ShowQuestResume (new ModalCommonOptions () {
					useAutoClose = false,
					negativeButtonDelegate = () => {
						if (modal != null) {
							modal.CloseTransition (() => {
								data.Delete ();
								ConfirmBonusQuest ();
							});
						}
					},
					positiveButtonDelegate = () => {
						if (modal != null) {
							modal.CloseTransition (() => {
								// Resuming reloads the saved helper user by code, stores it as
								// Helper_User and goes straight to CompleteGotoBattleHandler,
								// which fades to black and loads the Battle scene without
								// GetoBattle's bar and panel animation.
								new Procedures (this, true).DorrotoGiftUserLookupByCodeRequest (delegate(Message message) {
									if (message.IsShowDialog) {
										return;
									}
									DataManager.Helper_User = DataManager.UserLookupByCodeResponse.result;
									CompleteGotoBattleHandler ();
								}, data.helperUserCode);
							});
						}
					}
				});
			} else {
				ModalCommon modal = null;
				modal = ModalCommon.ShowHeldOutOfPeriodQuest (new ModalCommonOptions () {
					useAutoClose = false,
					closeButtonDelegate = () => {
						if (modal != null) {
							modal.CloseTransition (() => {
								data.Delete ();
								ConfirmBonusQuest ();
							});
						}
					}
				});
			}
		} else {
			// With no saved quest the chain goes on to the bonus quest offer.
			ConfirmBonusQuest ();
		}
	}

	/// <summary>
	/// Checks that the saved chapter number is in the story list, that the saved episode number is
	/// inside that chapter, and that a quest with the saved stage number exists. The last check is
	/// a global lookup by number, not a search within stageList. FirstOrDefault yields null when
	/// nothing matches, and every null leads to false.
	/// </summary>
	private bool IsExistQuest(ProgressionPuzzleData data) {
		if (DataManager.PlayQuestFindAllQuestWithPlayStatusResponse == null) {
			return false;
		}
		List<Game_Story_TableJson> storyList = DataManager.PlayQuestFindAllQuestWithPlayStatusResponse.QuestStoryList;
		if (storyList == null) {
			return false;
		}
		List<Game_Episode_TableJson> episodeList = storyList.Where (c => c.no == data.selectedChapterNo && c.no != null).Select (c => c.episode).FirstOrDefault ();
		if (episodeList == null) {
			return false;
		}
		List<Game_Quest_TableJson> stageList = episodeList.Where (c => c.no == data.selectedEpisodeNo && c.no != null).Select (c => c.stage).FirstOrDefault ();
		if (stageList == null) {
			return false;
		}
		Game_Quest_TableJson stage = DataManager.QuestDataWithNo (data.selectedStageNo);
		if (stage == null) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Offered when the last quest completion reported a bonus quest. Declining goes on to the
	/// limited shop check; accepting refreshes the quest list, sets BattleType to EVENT and builds
	/// the first screen, which skips the limited shop offer.
	/// </summary>
	private void ConfirmBonusQuest() {
		if (DataManager.QuestCompleteResponse != null && DataManager.QuestCompleteResponse.IsBonusQuestEncount) {
			ModalBonusQuest modal = null;
			modal = ModalBonusQuest.Show (new ModalBonusQuestOptions () {
				bonusType = DataManager.QuestCompleteResponse.BonusQuestType,
				timeLimitTime = DataManager.QuestCompleteResponse.BonusQuestRemainTime,
				bannerUrl = DataManager.QuestCompleteResponse.BonusQuestBannerUrl,
				useAutoClose = false,
				negativeButtonDelegate = () => {
					if (modal != null) {
						modal.CloseTransition (() => {
							ConfirmLimitedShop ();
						});
					}
				},
				positiveButtonDelegate = () => {					
					new Procedures (this, true).DorrotoGiftPlayQuestFindAllQuestWithPlayStatusRequest (delegate(Message message) {
						if (message.IsShowDialog) {
							return;
						}

						if (modal != null) {
							modal.CloseTransition (() => {
								DataManager.BattleType = Constants.BattleNum.EVENT;
								SetFirstCanvas ();
							});
						}
					});
				}
			});
		} else {
			ConfirmLimitedShop ();
		}
	}

	/// <summary>
	/// Offers a limited shop deal triggered either at login or by a quest. When both are present
	/// the login deal is shown, and only the response that was used is set to null, so the other
	/// can still be offered on a later pass.
	/// </summary>
	private void ConfirmLimitedShop() {
		if ((DataManager.ProductLoginLimitedShopResponse != null && DataManager.ProductLoginLimitedShopResponse.IsLimitedShopEncount) || (DataManager.ProductQuestLimitedShopResponse != null && DataManager.ProductQuestLimitedShopResponse.IsLimitedShopEncount)) {
			ModalLimitedShop modal = null;
			ModalLimitedShopOptions limitedShopOptions = new ModalLimitedShopOptions () {
				useAutoClose = false,
				negativeButtonDelegate = () => {
					if (modal != null) {
						modal.CloseTransition (() => {
							SetFirstCanvas ();
						});
					}
				},
				positiveButtonDelegate = () => {
					// Accepting fetches the "limited" product category before opening the shop
					// screen, so LIMITED_SHOP finds its products loaded.
					new Procedures (this, true).DorrotoGiftProductGetRequest (delegate(Message message) {
						if (message.IsShowDialog) {
							return;
						}

						if (modal != null) {
							modal.CloseTransition (() => {
								SetFirstLimitedShop ();
							});
						}
					}, "limited");
				}
			};
			if (DataManager.ProductLoginLimitedShopResponse != null && DataManager.ProductLoginLimitedShopResponse.IsLimitedShopEncount) {
				limitedShopOptions.itemType = DataManager.ProductLoginLimitedShopResponse.Type;
				limitedShopOptions.itemPrice = DataManager.ProductLoginLimitedShopResponse.Price;
				limitedShopOptions.timeLimitTime = DataManager.ProductLoginLimitedShopResponse.EndAtTime;
				limitedShopOptions.bannerUrl = DataManager.ProductLoginLimitedShopResponse.BannerUrl;
				DataManager.ProductLoginLimitedShopResponse = null;
			} else if (DataManager.ProductQuestLimitedShopResponse != null && DataManager.ProductQuestLimitedShopResponse.IsLimitedShopEncount) {
				limitedShopOptions.itemType = DataManager.ProductQuestLimitedShopResponse.Type;
				limitedShopOptions.itemPrice = DataManager.ProductQuestLimitedShopResponse.Price;
				limitedShopOptions.timeLimitTime = DataManager.ProductQuestLimitedShopResponse.EndAtTime;
				limitedShopOptions.bannerUrl = DataManager.ProductQuestLimitedShopResponse.BannerUrl;
				DataManager.ProductQuestLimitedShopResponse = null;
			}
			// Show runs only after the options are filled in from the chosen response; the
			// delegates defined above use the modal assigned here.
			modal = ModalLimitedShop.Show (limitedShopOptions);
		} else {
			SetFirstCanvas ();
		}
	}

	/// <summary>
	/// Builds the first navigation stack from DataManager.BattleType, which is assumed to find
	/// canvasIndexList empty. HOME pushes HOME; NORMAL and EVENT prefill [HOME, QUEST] so backing
	/// out walks through the quest menu; MULTI prefills [HOME]. Any other battle type pushes
	/// nothing.
	/// </summary>
	private void SetFirstCanvas() {
		UpdatePlayerStatus ();

		switch (DataManager.BattleType) {
		case Constants.BattleNum.HOME:
			PushCanvas (CanvasNum.HOME);
			break;
		case Constants.BattleNum.NORMAL:
			canvasIndexList.Add (CanvasNum.HOME);
			canvasIndexList.Add (CanvasNum.QUEST);
			// No tab is highlighted because the shown screen is not a tab root, so every bar
			// button is enabled after slide-in.
			currentNaviButton = Constants.GlobalNaviNum.NONE;
			if (DataManager.IsTutorial) {
				PushCanvas (CanvasNum.SELECT_TUTORIAL_QUEST);
			} else {
				PushCanvas (CanvasNum.SELECT_NORMAL_QUEST);
			}
			break;
		case Constants.BattleNum.EVENT:
			canvasIndexList.Add (CanvasNum.HOME);
			canvasIndexList.Add (CanvasNum.QUEST);
			currentNaviButton = Constants.GlobalNaviNum.NONE;
			PushCanvas (CanvasNum.SELECT_EVENT_QUEST);
			break;
		case Constants.BattleNum.MULTI:
			canvasIndexList.Add (CanvasNum.HOME);
			currentNaviButton = Constants.GlobalNaviNum.NONE;
			// Target_Encounter_id -1 means no encounter is in progress: the multiplayer menu is
			// loaded and pushed on [HOME]. Otherwise [HOME, MULTI] is prefilled and helper
			// selection opens to continue the encounter.
			if (DataManager.Target_Encounter_id == -1) {
				OnTappedButtonMulti ();
			} else {
				canvasIndexList.Add (CanvasNum.MULTI);
				PushCanvas (CanvasNum.SELECT_HELPER);
			}
			break;
		}
	}

	/// <summary>
	/// Same idea as SetFirstCanvas for an accepted limited shop offer, giving the stack [HOME,
	/// SHOP, LIMITED_SHOP].
	/// </summary>
	private void SetFirstLimitedShop() {
		UpdatePlayerStatus ();
		canvasIndexList.Add (CanvasNum.HOME);
		canvasIndexList.Add (CanvasNum.SHOP);
		currentNaviButton = Constants.GlobalNaviNum.NONE;
		PushCanvas (CanvasNum.LIMITED_SHOP);
	}

	/// <summary>
	/// Maps a file name to its download URL for every referenced image not yet stored locally;
	/// rebuilt by each call to isExistDownloadFile.
	/// </summary>
	private Dictionary<string, string> downloadFileListDictionary = new Dictionary<string, string> ();

	/// <summary>
	/// Collects pawn icon and main image URLs, then episode banner and quest battle image URLs.
	/// Null URLs are skipped, and the first URL wins when two share a file name. PawnGetAllResponse
	/// and PlayQuestFindAllQuestWithPlayStatusResponse must be non-null. Returns true when at least
	/// one file needs downloading.
	/// </summary>
	private bool isExistDownloadFile() {
		downloadFileListDictionary.Clear ();

		List<string> PawnIconFileUrlList = DataManager.PawnGetAllResponse.IconImageUrlList;
		PawnIconFileUrlList.ForEach (delegate(string data) {
			if (data != null) {
				string filename = ComUtil.FilenameWithUrl (data);
				if (!ComUtil.IsExistFileWithUrl (filename) && !downloadFileListDictionary.ContainsKey (filename)) {
					downloadFileListDictionary.Add (filename, data);
				}
			}
		});

		List<string> PawnMainFileUrlList = DataManager.PawnGetAllResponse.MainImageUrlList;
		PawnMainFileUrlList.ForEach (delegate(string data) {
			if (data != null) {
				string filename = ComUtil.FilenameWithUrl (data);
				if (!ComUtil.IsExistFileWithUrl (filename) && !downloadFileListDictionary.ContainsKey (filename)) {
					downloadFileListDictionary.Add (filename, data);
				}
			}
		});

		List<string> questBannerFileUrlList = new List<string>();
		foreach (Game_Story_TableJson story in DataManager.PlayQuestFindAllQuestWithPlayStatusResponse.QuestStoryList) {
			foreach (Game_Episode_TableJson episode in story.episode) {
				// Banner and battle image URLs come from the master data lookups by id, not from
				// the play status list entries themselves.
				questBannerFileUrlList.Add (DataManager.EpisodeDataWithId (episode.id).image_banner_url);
				foreach (Game_Quest_TableJson stage in episode.stage) {
					questBannerFileUrlList.Add (DataManager.QuestDataWithId (stage.id).image_battle_url);
				}
			}
		}
		questBannerFileUrlList.ForEach (delegate(string data) {
			if (data != null) {
				string filename = ComUtil.FilenameWithUrl (data);
				if (!ComUtil.IsExistFileWithUrl (filename) && !downloadFileListDictionary.ContainsKey (filename)) {
					downloadFileListDictionary.Add (filename, data);
				}
			}
		});

		return (downloadFileListDictionary.Count > 0);
	}

	private void Update() {
	}

	/// <summary>
	/// Set for the whole length of a screen transition; the tab handlers that read IsNaviButtonLock
	/// ignore taps while it is true.
	/// </summary>
	private bool isNaviButtonLock = default(bool);

	/// <summary>
	/// Called at the start of every transition away from a loaded canvas, so no bar tap can start a
	/// second transition while one is running.
	/// </summary>
	private void LockNaviButton() {
		foreach (Button button in naviButtonArray) {
			button.interactable = false;
		}
		isNaviButtonLock = true;
	}

	/// <summary>
	/// Re-enables every bar button except the one for currentNaviButton, so the active tab cannot
	/// be tapped again.
	/// </summary>
	private void UnlockNaviButton() {
		foreach (Button button in naviButtonArray) {
			if (currentNaviButton == naviButtonDictonary [button.name]) {
				button.interactable = false;
			} else {
				button.interactable = true;
			}
		}
		isNaviButtonLock = false;
	}

	/// <summary>
	/// Maps a tab root screen to its bar button; every other screen maps to NONE. PopCanvas uses
	/// this when a pop leaves a single screen on the stack.
	/// </summary>
	private Constants.GlobalNaviNum GetNaviButton (CanvasNum index) {
		switch (index) {
		case CanvasNum.HOME:
			return Constants.GlobalNaviNum.HOME;
		case CanvasNum.CHARA:
			return Constants.GlobalNaviNum.CHARA;
		case CanvasNum.SHOP:
			return Constants.GlobalNaviNum.SHOP;
		case CanvasNum.GACHA:
			return Constants.GlobalNaviNum.GACHA;
		case CanvasNum.FRIEND:
			return Constants.GlobalNaviNum.FRIEND;
		case CanvasNum.GIFT:
			return Constants.GlobalNaviNum.GIFT;
		default:
			return Constants.GlobalNaviNum.NONE;
		}
	}

	private bool IsNaviButtonLock {
		get {
			return isNaviButtonLock;
		}
	}

	#region Setup ButtonTapped
	/// <summary>
	/// Wires every bar button once. Each non-NONE navigation id is looked up by value in
	/// naviButtonDictonary (First throws if an id has no entry), its badge is hidden, and clicks
	/// are throttled so that repeated taps within BUTTON_DISABLE_TIME milliseconds of the first are
	/// dropped.
	/// </summary>
	private void InitNavigationButton() {

		foreach (Constants.GlobalNaviNum naviIndex in Enum.GetValues(typeof(Constants.GlobalNaviNum))) {
			var index = naviIndex;
			if (index == Constants.GlobalNaviNum.NONE) {
				continue;
			}
			GameObject gameObject = GameObjectHelper.FindDeep (transform, naviButtonDictonary.First (c => c.Value == index).Key, false);
			GameObjectHelper.FindGameObject (gameObject, "NavigationBadge").SetActive (false);
			Button naviButton = gameObject.GetComponent<Button> ();
			naviButton.OnClickAsObservable ()
				.ThrottleFirst (System.TimeSpan.FromMilliseconds (Constants.BUTTON_DISABLE_TIME))
				.Subscribe (_ => {
					// The handler gets the button's name, which must be a key of
					// naviButtonDictonary for the later lookups to succeed.
					OnTappedNavigationButton (naviButton.name);
				});
			
			naviButtonArray.Add (naviButton);
		}
	}

	/// <summary>
	/// Keeps the player info window active but sets its alpha to 0, so it is hidden until
	/// OnVisiblePlayerInfo fades it in; the status component comes from the same PlayerStatus
	/// object used as statusPanel.
	/// </summary>
	private void InitPlayerInfoWindow() {
		playerInfoWindow = GameObjectHelper.FindDeep (transform, "WindowPlayerInfo", true);
		playerInfoWindow.SetActive (true);
		statusInfo = GameObjectHelper.FindDeep (transform, "PlayerStatus", false).GetComponent<StatusInfo> ();
		AlphaFade alphaFade = playerInfoWindow.GetComponent<AlphaFade> ();
		alphaFade.SetCurrentAlphaValue (0.0f);
	}

	public void UpdatePlayerStatus() {
		statusInfo.UpdateStatus ();
	}

	/// <summary>
	/// Bar button entry point. It is ignored during the tutorial and while a transition is running.
	/// From the party editor, the team is saved first and the button name travels through
	/// UserTeamOrganize back into the callback, which then navigates.
	/// </summary>
	public void OnTappedNavigationButton(string name) {

		if (DataManager.IsTutorial) {
			return;
		}

		if (IsNaviButtonLock) {
			return;
		}
		SoundManager.PlaySE (SeNum.UI_TAP);
		if (currentCanvasIndex == CanvasNum.EDIT_PARTY) {

			CanvasBase canvas = currentCanvas.GetComponent<CanvasBase> ();
			canvas.gameObject.GetComponent<EditParty> ().UserTeamOrganize (UserTeamOrganizeCallbackFromOnTappedNavigationButton, name);
		} else {
			GlobalNavigation (name);
		}
	}

	/// <summary>
	/// Receives the button name that UserTeamOrganize was given and finishes the navigation that
	/// was deferred until the team was saved.
	/// </summary>
	private void UserTeamOrganizeCallbackFromOnTappedNavigationButton(string arg) {
		GlobalNavigation (arg);
	}

	/// <summary>
	/// Switches to a top-level tab. Per-screen selections are reset, the stack is cleared, and for
	/// tabs backed by a server request the tab root is pushed only from the success callback, after
	/// the stack has already been emptied.
	/// </summary>
	private void GlobalNavigation(string name) {
		currentNaviButton = naviButtonDictonary [name];
		DataManager.NaviType = naviButtonDictonary [name];
		// Gacha type and pawn, material and sphere selections are reset on every tab change so a
		// new tab never starts with leftover selection state.
		DataManager.GachaType = Constants.GachaTypeNum.CRYSTAL_SINGLE;
		DataManager.DeselectPawn ();
		DataManager.SelectMaterialCharaList.Clear ();
		if (DataManager.Select_Sphere != null) {
			DataManager.Select_Sphere.EndToEquipSphere ();
		}

		switch (naviButtonDictonary [name]) {
		case Constants.GlobalNaviNum.HOME:
			canvasIndexList.Clear ();
			PushCanvas (CanvasNum.HOME);
			break;
		case Constants.GlobalNaviNum.CHARA:
			canvasIndexList.Clear ();
			new LoadCharaProcedures (this).Start (delegate(List<Message> messageList, bool IsError) {
				if (IsError) {
					return;
				}
				PushCanvas (CanvasNum.CHARA);
			});
			break;
		case Constants.GlobalNaviNum.SHOP:
			canvasIndexList.Clear ();
			new ProductGetProcedures (this).Start (delegate(List<Message> messageList, bool IsError) {
				if (IsError) {
					return;
				}
				PushCanvas (CanvasNum.SHOP);
			});
			break;
		case Constants.GlobalNaviNum.GACHA:
			canvasIndexList.Clear ();
			DataManager.IsGoShop = false;
			// Gacha data is fetched for all banners; a master data change detected by this request
			// sends the player back to the title scene instead of opening the tab.
			new GachaFindActiveProcedures (this).Add ("all", false).Start (delegate(List<Message> messageList, bool IsError) {
				if (IsError) {
					return;
				}

				if (DataManager.MasterUpdateCheckResponse.IsUpdated) {
					ModalCommon.ShowMasterUpdateCheck (new ModalCommonOptions() {
						closeButtonDelegate = () => {
							ComUtil.SceneLoad ("Title");
						}
					});
				} else {
					PushCanvas (CanvasNum.GACHA);
				}
			});
			break;
		case Constants.GlobalNaviNum.FRIEND:
			canvasIndexList.Clear ();
			new Procedures (this, true).DorrotoGiftFriendRequestFindByRequestListRequest (delegate(Message m) {
				if (m.IsShowDialog) {
					return;
				}
				PushCanvas (CanvasNum.FRIEND);
			});
			break;
		case Constants.GlobalNaviNum.GIFT:
			canvasIndexList.Clear ();
			new Procedures (this, true).DorrotoGiftUserGiftCountUnreadRequest (delegate(Message m) {
				if (m.IsShowDialog) {
					return;
				}
				PushCanvas (CanvasNum.GIFT);
			});
			break;
		}
	}
	#endregion

	#region Canvas Home
	/// <summary>
	/// Dispatches Home screen buttons. Clearing currentNaviButton means every bar button, including
	/// Home, is usable from the screens opened here.
	/// </summary>
	public void OnTappedButtonHome(Home.HomeButtonNum index) {
		if (IsNaviButtonLock) {
			return;
		}
		currentNaviButton = Constants.GlobalNaviNum.NONE;
		switch (index) {
		case Home.HomeButtonNum.MISSON:
			PushCanvas (CanvasNum.MISSION);
			break;
		case Home.HomeButtonNum.QUEST:
			OnTappedButtonQuest ();
			break;
		case Home.HomeButtonNum.MULTI:
			// The battle type is recorded as MULTI before loading, so DataManager holds it for the
			// multiplayer flow that follows.
			DataManager.BattleType = Constants.BattleNum.MULTI;
			OnTappedButtonMulti ();
			break;
		case Home.HomeButtonNum.INFORMATION:
			OnTappedButtonInformation ();
			break;
		case Home.HomeButtonNum.PRESENT:
			OnTappedButtonPresent ();
			break;
		case Home.HomeButtonNum.OPTION:
			PushCanvas (CanvasNum.MENU);
			break;
		}
	}

	/// <summary>
	/// Loads quest data and then, unless master data changed, opens the quest menu only if the
	/// capacity checks in CanPlayQuest pass.
	/// </summary>
	public void OnTappedButtonQuest() {
		new LoadQuestProcedures (this).Start (delegate(List<Message> messageList, bool IsError) {
			if (IsError) {
				return;
			}

			if (DataManager.MasterUpdateCheckResponse.IsUpdated) {
				ModalCommon.ShowMasterUpdateCheck (new ModalCommonOptions() {
					closeButtonDelegate = () => {
						ComUtil.SceneLoad ("Title");
					}
				});
			} else {
				if (CanPlayQuest()) {
					PushCanvas (CanvasNum.QUEST);
				}
			}
		});
	}

	/// <summary>
	/// Blocks quests and gacha when the pawn box or sphere box is over capacity. Pawns are checked
	/// first, so at most one modal appears per call. Returns false whenever a modal was shown.
	/// </summary>
	public bool CanPlayQuest() {
		if (DataManager.IsOverPawnCapacity ()) {
			ShowModalPawnOverCapacity (ModalOverCapacity.OverPawnType.QUEST);
			return false;
		}
		if (DataManager.IsOverSphereCapacity ()) {
			ShowModalItemOverCapacity ();
			return false;
		}
		return true;
	}

	/// <summary>
	/// The extend option first fetches the extension price and amount, because
	/// ShowModalExpandCharaLimit reads them from UserExtensionGetResponse. The sell option opens
	/// the character tab root.
	/// </summary>
	private void ShowModalPawnOverCapacity(ModalOverCapacity.OverPawnType type) {
		ModalOverCapacity modal = null;
		modal = ModalOverCapacity.ShowPawnOverCapacity (type, new ModalOverCapacityOptions () {
			useAutoClose = false,
			negativeButtonDelegate = () => {
				if(modal != null){
					modal.CloseTransition(()=>{
						
					});
				}
			},
			extendButtonDelegate = () => {
				new Procedures (this, true).DorrotoGiftUserExtensionGetRequest (delegate(Message m) {
					if(m.IsShowDialog){
						return;
					}
					if(modal != null){
						modal.CloseTransition(()=>{
							ShowModalExpandCharaLimit();
						});
					}
				});
			},
			sellButtonDelegate = () => {
				if(modal != null){
					modal.CloseTransition(()=>{
						PushCanvas(CanvasNum.CHARA);
					});
				}
			}
		});
	}

	/// <summary>
	/// The extend option refreshes the user's sphere list, because ShowModalExpandSphereLimit
	/// counts it. The sell option opens sphere selection in SELL mode.
	/// </summary>
	private void ShowModalItemOverCapacity() {
		ModalOverCapacity modal = null;
		modal = ModalOverCapacity.ShowItemOverCapacity (new ModalOverCapacityOptions () {
			useAutoClose = false,
			negativeButtonDelegate = () => {
				if(modal != null){
					modal.CloseTransition(()=>{
						
					});
				}
			},
			extendButtonDelegate = () => {
				new SphereFindByUserProcedures (this).Start (delegate(List<Message> messageList, bool IsError) {
					if (IsError) {
						return;
					}
					if(modal != null){
						modal.CloseTransition(()=>{
							ShowModalExpandSphereLimit();
						});
					}
				});
			},
			sellButtonDelegate = () => {
				if(modal != null){
					modal.CloseTransition(()=>{
						DataManager.SphereType = Constants.SphereNum.SELL;
						PushCanvas (CanvasNum.SELECT_SPHERE);
					});
				}
			}
		});
	}

	/// <summary>
	/// Loads multiplayer data and opens the multiplayer menu; Target_Encounter_id is reset to -1 so
	/// the next battle start begins a new challenge instead of continuing one.
	/// </summary>
	public void OnTappedButtonMulti() {
		new MultiplayLookupProcedures (this).Start (delegate(List<Message> messageList, bool IsError) {
			if (IsError) {
				return;
			}

			if (DataManager.MasterUpdateCheckResponse.IsUpdated) {
				ModalCommon.ShowMasterUpdateCheck (new ModalCommonOptions() {
					closeButtonDelegate = () => {
						ComUtil.SceneLoad ("Title");
					}
				});
			} else {
				DataManager.Target_Encounter_id = -1;
				PushCanvas (CanvasNum.MULTI);
			}
		});
	}

	/// <summary>
	/// Opens the present box only after the present list request succeeds without showing an error
	/// dialog.
	/// </summary>
	public void OnTappedButtonPresent() {
		new Procedures (this, true).DorrotoGiftUserPresentFindByUserExRequest (delegate(Message m) {
			if (m.IsShowDialog) {
				return;
			}
			PushCanvas (CanvasNum.PRESENT);
		});
	}

	/// <summary>
	/// Fetches notices and shows them as a modal list; no screen is pushed.
	/// </summary>
	public void OnTappedButtonInformation() {
		new Procedures (this, true).DorrotoGiftInformationGetRequest (delegate(Message m) {
			if (m.IsShowDialog) {
				return;
			}
			ModalInformationList.Show ();
		});
	}

	/// <summary>
	/// Opens the help page in an in-app web view modal titled with the fixed string shown.
	/// </summary>
	public void OnTappedButtonHelp() {
		ModalWebView.Show ("ヘルプ", new ModalWebViewOptions () {
			url = "http://www.app-site.example/asobikata/index.html"
		});
	}

	/// <summary>
	/// Crystal purchase button from the status panel. Like the bar buttons, it is ignored in the
	/// tutorial and saves the party first when leaving the party editor; the callback argument is
	/// null and is not used.
	/// </summary>
	public void OnTappedButtonAddCrystal() {
		if (DataManager.IsTutorial) {
			return;
		}
		SoundManager.PlaySE (SeNum.UI_TAP);
		if (currentCanvasIndex == CanvasNum.EDIT_PARTY) {

			CanvasBase canvas = currentCanvas.GetComponent<CanvasBase> ();
			canvas.gameObject.GetComponent<EditParty> ().UserTeamOrganize (UserTeamOrganizeCallbackFromOnTappedButtonAddCrystal, null);
		} else {
			AddCrystal ();
		}
	}

	private void UserTeamOrganizeCallbackFromOnTappedButtonAddCrystal(string arg) {
		AddCrystal ();
	}

	/// <summary>
	/// Does nothing when the crystal shop is already shown; otherwise fetches the "crystal"
	/// products and pushes the shop screen.
	/// </summary>
	private void AddCrystal() {
		if (currentCanvasIndex == CanvasNum.CRYSTAL_SHOP) {
			return;
		}
		currentNaviButton = Constants.GlobalNaviNum.NONE;
		new Procedures (this, true).DorrotoGiftProductGetRequest (delegate(Message m) {
			if (m.IsShowDialog) {
				return;
			}
			PushCanvas (CanvasNum.CRYSTAL_SHOP);
		}, "crystal");
	}

	//banner about quest and gacha
	public void OnTappedBanner(Constants.InformationInternalLinkTypeNum linkType, int id) {
		// The GACHA link reuses the bar button path by looking up its name, so the tutorial guard,
		// the transition lock and the party save all apply. The id is used only by the INFO link.
		switch (linkType) {
		case Constants.InformationInternalLinkTypeNum.QUEST:
			currentNaviButton = Constants.GlobalNaviNum.NONE;
			OnTappedQuestBanner (CanvasNum.SELECT_NORMAL_QUEST);
			break;
		case Constants.InformationInternalLinkTypeNum.EVENT:
			currentNaviButton = Constants.GlobalNaviNum.NONE;
			OnTappedQuestBanner (CanvasNum.SELECT_EVENT_QUEST);
			break;
		case Constants.InformationInternalLinkTypeNum.GACHA:
			string naviName = naviButtonDictonary.First (c => c.Value == Constants.GlobalNaviNum.GACHA).Key;
			OnTappedNavigationButton (naviName);
			break;
		case Constants.InformationInternalLinkTypeNum.INFO:
			OnTappeedInfoBanner (id);
			break;
		case Constants.InformationInternalLinkTypeNum.MULTI:
			OntappedMultiBanner ();
			break;
		}
	}

	/// <summary>
	/// Loads quest data and pushes the given quest selection screen on top of the existing stack,
	/// without the capacity checks made in OnTappedButtonQuest.
	/// </summary>
	public void OnTappedQuestBanner(CanvasNum canvas) {
		new LoadQuestProcedures (this).Start (delegate(List<Message> messageList, bool IsError) {
			if (IsError) {
				return;
			}
			PushCanvas (canvas);
		});
	}

	//informenation banner
	public void OnTappeedInfoBanner(int informationId) {
		new InformationBannerProcedures (this).Add (informationId).Start (delegate(List<Message> messageList, bool IsError) {
			if(IsError){
				return;
			}
			ModalInformationDetail modal = null;
			modal = ModalInformationDetail.Show (new ModalInformationDetailOptions () {
				id = informationId,
				positiveButtonDelegate = () => {
					if(modal != null){
						modal.CloseTransition(()=>{
						});
					}
				}
			});
		});
	}

	/// <summary>
	/// Multiplayer needs rank 10 or above: rank 9 shows the under-rank modal, rank 10 continues. An
	/// absent raid event shows the out-of-period modal instead.
	/// </summary>
	public void OntappedMultiBanner() {
		if (DataManager.UserLookupResponse.Rank < 10) {
			ModalCommon.ShowUnderRankForMultiPlay ();
			return;
		}
		if (DataManager.RaidEvent == null) {
			ModalCommon.ShowOutsideOfMultiPlay ();
			return;
		}
		currentNaviButton = Constants.GlobalNaviNum.NONE;
		OnTappedButtonMulti ();
	}

	public void OnTappedButtonDebug() {
	}

	/// <summary>
	/// Places the info window on the side of the pointer. A pointer left of this object's origin
	/// (negative local x) puts the window at +half its width; otherwise it goes to -half. For a
	/// window 400 wide, a left tap gives x = 200. The pointer's screen position is converted with
	/// InverseTransformPoint.
	/// </summary>
	public void OnVisiblePlayerInfo(PointerEventData eventData) {
		Vector3 pointerTransform = transform.InverseTransformPoint (eventData.position);
		if (playerInfoWindow != null) {
			RectTransform playerInfoRectTransform = playerInfoWindow.GetComponent<RectTransform> ();
			Vector2 sizeDelta = playerInfoRectTransform.sizeDelta;
			Vector2 anchoredPosition = playerInfoRectTransform.anchoredPosition;
			if (pointerTransform.x < 0.0f) {
				anchoredPosition.x = sizeDelta.x / 2.0f;
			} else {
				anchoredPosition.x = -(sizeDelta.x / 2.0f);
			}
			playerInfoRectTransform.anchoredPosition = anchoredPosition;

			AlphaFade alphaFade = playerInfoWindow.GetComponent<AlphaFade> ();
			alphaFade.Fadein ();
		}
	}

	public void OnInVisiblePlayerInfo(PointerEventData eventData) {
		if (playerInfoWindow != null) {
			AlphaFade alphaFade = playerInfoWindow.GetComponent<AlphaFade> ();
			alphaFade.Fadeout ();
		}
	}

	/// <summary>
	/// Dispatches menu buttons. The last three cases open web view modals or leave the scene; only
	/// PROFILE, OPTION, TAKEOVER and HELP push screens.
	/// </summary>
	public void OnTappedButtonMenu(Menu.MenuButtonNum index) {
		if (IsNaviButtonLock) {
			return;
		}
		currentNaviButton = Constants.GlobalNaviNum.NONE;

		switch (index) {
		case Menu.MenuButtonNum.NEWS:
			ModalInformationList.Show ();
			break;
		case Menu.MenuButtonNum.PROFILE:
			PushCanvas (CanvasNum.EDIT_PROFILE);
			break;
		case Menu.MenuButtonNum.OPTION:
			PushCanvas (CanvasNum.OPTION);
			break;
		case Menu.MenuButtonNum.TAKEOVER:
			PushCanvas (CanvasNum.TAKEOVER);
			break;
		case Menu.MenuButtonNum.HELP:
			PushCanvas (CanvasNum.HELP);
			break;
		case Menu.MenuButtonNum.AGREEMENT:
			ModalWebView.Show ("利用規約", new ModalWebViewOptions () {
				url = "http://www.app-site.example/term/index.html"
			});
			break;
		case Menu.MenuButtonNum.TITLE:
			// Returning to the title fades out the music and fades the camera to black over
			// SCENE_FADE_TIME before loading the Title scene.
			SoundManager.FadeoutBGM ();
			CameraFade.StartAlphaFade (Color.black, false, Constants.SCENE_FADE_TIME, 0.0f, () => {
				ComUtil.SceneLoad ("Title");
			});
			break;
		case Menu.MenuButtonNum.POLICY:
			ModalWebView.Show ("プライバシーポリシー", new ModalWebViewOptions () {
				url = "http://www.company-site.example/privacypolicy"
			});
			break;
		}
	}

	/// <summary>
	/// Dispatches multiplayer menu buttons; like the other sub-menu dispatchers, it ignores taps
	/// during a transition and clears the tab highlight.
	/// </summary>
	public void OnTappedButtonMulti(Multi.MultiButtonNum index) {
		if (IsNaviButtonLock) {
			return;
		}
		currentNaviButton = Constants.GlobalNaviNum.NONE;

		switch (index) {
		case Multi.MultiButtonNum.BATTLE:
			OnTappedButtonChallengeBattle ();
			break;
		case Multi.MultiButtonNum.RETRY:
			OnTappedButtonRetry ();
			break;
		case Multi.MultiButtonNum.LOG:
			OnTappedButtonLog ();
			break;
		case Multi.MultiButtonNum.RESQUE:
			OnTappedButtonReqsueRequest ();
			break;
		case Multi.MultiButtonNum.RANKING:
			OnTappedButtonRanking ();
			break;
		case Multi.MultiButtonNum.HISTORY:
			OnTappedButtonBattleHistory ();
			break;
		case Multi.MultiButtonNum.REWARD:
			OnTappedButtonBattleReward ();
			break;
		}
	}

	/// <summary>
	/// Shows the battle point choice with the two- and three-point bonus texts from the raid event
	/// data. Choice buttons pass indexes 0 to 2, and the positive button does nothing.
	/// </summary>
	public void OnTappedButtonChallengeBattle() {
		DorrotoGiftMultiplayLookupResultData data = DataManager.MultiplayLookupResponse.result;
		ModalBattleBPConfirm.Show (new ModalBattleBPConfirmOptions () {
			bp2BounsText = data.raid_event.data.bonus.bp.two.message,
			bp3BounsText = data.raid_event.data.bonus.bp.three.message,
			bp1ButtonDelegate = () => {
				OnTappedButtonBattleBPConfirm (0, true);
			},
			bp2ButtonDelegate = () => {
				OnTappedButtonBattleBPConfirm (1, true);
			},
			bp3ButtonDelegate = () => {
				OnTappedButtonBattleBPConfirm (2, true);
			},
			positiveButtonDelegate = () =>{

			}
		});
	}

	/// <summary>
	/// Shows the same battle point choice as OnTappedButtonChallengeBattle.
	/// </summary>
	public void OnTappedButtonRetry() {
		DorrotoGiftMultiplayLookupResultData data = DataManager.MultiplayLookupResponse.result;
		ModalBattleBPConfirm.Show (new ModalBattleBPConfirmOptions () {
			bp2BounsText = data.raid_event.data.bonus.bp.two.message,
			bp3BounsText = data.raid_event.data.bonus.bp.three.message,
			bp1ButtonDelegate = () => {
				OnTappedButtonBattleBPConfirm (0, true);
			},
			bp2ButtonDelegate = () => {
				OnTappedButtonBattleBPConfirm (1, true);
			},
			bp3ButtonDelegate = () => {
				OnTappedButtonBattleBPConfirm (2, true);
			},
			positiveButtonDelegate = () =>{
				
			}
		});
	}

	/// <summary>
	/// The callback pushes RANKING without consulting the message.
	/// </summary>
	public void OnTappedButtonRanking() {
		new Procedures (this, true).DorrotoGiftMultiplayRankingRequest (delegate(Message m) {
			PushCanvas (CanvasNum.RANKING);
		});
	}

	/// <summary>
	/// The callback pushes BATTLE_HISTORY without consulting the message.
	/// </summary>
	public void OnTappedButtonBattleHistory() {
		new Procedures (this, true).DorrotoGiftMultiplayRecordingRequest (delegate(Message m) {
			PushCanvas (CanvasNum.BATTLE_HISTORY);
		});
	}

	/// <summary>
	/// The callback pushes RESQUE_REQUEST without consulting the message.
	/// </summary>
	public void OnTappedButtonReqsueRequest() {
		new Procedures (this, true).DorrotoGiftMultiplayBattleRequestRequest (delegate(Message m) {
			PushCanvas (CanvasNum.RESQUE_REQUEST);
		});
	}

	/// <summary>
	/// The callback pushes BATTLE_REWARD without consulting the message.
	/// </summary>
	public void OnTappedButtonBattleReward() {
		new Procedures (this, true).DorrotoGiftMultiplayBattleRewardRequest (delegate(Message m) {
			PushCanvas (CanvasNum.BATTLE_REWARD);
		});
	}

	/// <summary>
	/// Stores the chosen battle point cost as index + 1, so the three buttons give 1, 2 and 3, then
	/// loads helper candidates and opens helper selection.
	/// </summary>
	public void OnTappedButtonBattleBPConfirm(int index,bool isNewChallenge) {
		//check helper
		DataManager.bp = index + 1;
		new Procedures (this, true).DorrotoGiftUserFindHelperRequest (delegate(Message m) {
			if(m.IsShowDialog){
				return;
			}
			PushCanvas (CanvasNum.SELECT_HELPER);
		});
	}

	/// <summary>
	/// Loads every user team before showing the confirmation screen.
	/// </summary>
	public void OnTappedButtonBattleConfirm() {
		SoundManager.PlaySE (SeNum.UI_TAP);
		new Procedures (this, true).DorrotoGiftUserTeamGetAllRequest (delegate(Message m) {
			PushCanvas (CanvasNum.BATTLE_CONFIRM);
		});
	}

	/// <summary>
	/// Loads the battle log and shows it as a modal; no screen is pushed.
	/// </summary>
	public void OnTappedButtonLog() {
		new Procedures (this, true).DorrotoGiftMultiplayBattleLogRequest (delegate(Message m) {
			ModalBattleLog.Show ();
		});
	}

	/// <summary>
	/// Starts or continues a multiplayer encounter. Target_Encounter_id -1 begins a new challenge;
	/// any other value continues that encounter. Either way the encounter id returned by the server
	/// is stored before the status refreshes and the scene moves to battle.
	/// </summary>
	public void OnTappedButtonStartBattle() {
		if (!CanPlayQuest()) {
			return;
		}
		if (DataManager.Target_Encounter_id == -1) {
			new MultiplayChallengeProcedures (this).Start(delegate(List<Message> messageList, bool IsError) {
				if (IsError) {
					return;
				}
				DataManager.Target_Encounter_id = DataManager.Encounter.id.Value;
				UpdatePlayerStatus ();
				GetoBattle ();
			});
		}else if (DataManager.Target_Encounter_id != -1) {
			new MultiplayBattleContinueProcedures (this).Add (DataManager.Target_Encounter_id).Start(delegate(List<Message> messageList, bool IsError) {
				if (IsError) {
					return;
				}
				DataManager.Target_Encounter_id = DataManager.Encounter.id.Value;
				UpdatePlayerStatus ();
				GetoBattle ();
			});
		}
	}

	/// <summary>
	/// Spends crystals to restore battle points and retries the start, or opens the crystal shop
	/// when the cached balance is 0.
	/// </summary>
	public void OnTappedButtonBPRecovery() {
		if (DataManager.UserLookupResponse.CrystalCount > 0) {
			new RecoverBpProcedures (this).Start (delegate(List<Message> messageList, bool IsError) {
				if (IsError) {
					return;
				}
				UpdatePlayerStatus ();
				OnTappedButtonStartBattle ();
			});
		} else {
			new Procedures (this, true).DorrotoGiftProductGetRequest (delegate(Message m) {
				if (m.IsShowDialog) {
					return;
				}
				PushCanvas (CanvasNum.CRYSTAL_SHOP);
			}, "crystal");
		}
	}

	public void OnTappedButtonSelectNormalQuest() {
		PushCanvas (CanvasNum.SELECT_NORMAL_QUEST);
	}

	public void OnTappedButtonSelectEventQuest() {
		PushCanvas (CanvasNum.SELECT_EVENT_QUEST);
	}

	public void OnTappedButtonSelectHelper() {
		new Procedures (this, true).DorrotoGiftUserFindHelperRequest (delegate(Message m) {
			if(m.IsShowDialog){
				return;
			}
			PushCanvas (CanvasNum.SELECT_HELPER);
		});
	}

	/// <summary>
	/// Starts the selected single-player quest. SelectQuestData must be set with a non-null id
	/// (Nullable.Value throws otherwise), and SelectedLevelIndex must be a valid index into
	/// BATTLE_LEVEL_SERVER_NAME.
	/// </summary>
	public void OnTappedButtonStartQuest() {
		if (!CanPlayQuest()) {
			return;
		}
		Game_Quest_TableJson questData = DataManager.SelectQuestData;
		string levelServerName = Constants.BATTLE_LEVEL_SERVER_NAME [DataManager.SelectedLevelIndex];
		int questId = questData.id.Value;
		new QuestPlayProcedures (this).Add (levelServerName, questId).Start(delegate(List<Message> messageList, bool IsError) {
			if (IsError) {
				return;
			}
			UpdatePlayerStatus ();
			GetoBattle ();
		});
	}

	/// <summary>
	/// Spends crystals to restore stamina and retries the quest start, or opens the crystal shop
	/// when the cached balance is 0.
	/// </summary>
	public void OnTappedButtonVitalRecovery() {
		if (DataManager.UserLookupResponse.CrystalCount > 0) {
			new RecoverStaminaProcedures (this).Start (delegate(List<Message> messageList, bool IsError) {
				if (IsError) {
					return;
				}
				UpdatePlayerStatus ();
				OnTappedButtonStartQuest ();
			});
		} else {
			new Procedures (this, true).DorrotoGiftProductGetRequest (delegate(Message m) {
				if (m.IsShowDialog) {
					return;
				}
				PushCanvas (CanvasNum.CRYSTAL_SHOP);
			}, "crystal");
		}
	}

	//Canvas Shop
	public void OnTappedButtonShop(Shop.ShopButtonNum index) {
		if (IsNaviButtonLock) {
			return;
		}
		currentNaviButton = Constants.GlobalNaviNum.NONE;

		switch (index) {
		case Shop.ShopButtonNum.BUY:
			ShowCrystalShop ();
			break;
		case Shop.ShopButtonNum.VITAL:
			ShowModalRecoveryVital ();
			break;
		case Shop.ShopButtonNum.CHARA:
			new Procedures (this, true).DorrotoGiftUserExtensionGetRequest (delegate(Message m) {
				if (m.IsShowDialog) {
					return;
				}
				ShowModalExpandCharaLimit ();
			});
			break;
		case Shop.ShopButtonNum.BP:
			ShowModalRecoveryBP ();
			break;
		case Shop.ShopButtonNum.SPHERE:
			new SphereFindByUserProcedures (this).Start (delegate(List<Message> messageList, bool IsError) {
				if (IsError) {
					return;
				}
				ShowModalExpandSphereLimit ();
			});
			break;
		case Shop.ShopButtonNum.LIMITED:
			new Procedures (this, true).DorrotoGiftProductGetRequest (delegate(Message message) {
				if (message.IsShowDialog) {
					return;
				}
				PushCanvas (CanvasNum.LIMITED_SHOP);
			}, "limited");
			break;
		case Shop.ShopButtonNum.NOAH:
			// Hands the user code to an offer helper; the callback only logs the retry count,
			// result state and success flag.
			NoahUtil.ShowOffer(DataManager.user_code, (int retry, NoahUnity.Noah.ResultState resultState, bool isSuccess) => {
				GFTLog.D("Noah. Navigation.OnTappedButtonShop ConnectCommit / retry = " + retry + " / resultState = " + resultState + " / isSuccess = " + isSuccess, true);
			});
			break;
		}
	}

	/// <summary>
	/// Fetches "crystal" products and opens the crystal shop. When called from another modal, that
	/// modal is closed first so the shop replaces it.
	/// </summary>
	public void ShowCrystalShop(ModalCommon modal = null) {
		new Procedures (this, true).DorrotoGiftProductGetRequest (delegate(Message m) {
			if(m.IsShowDialog){
				return;
			}
			if(modal != null){
				modal.CloseTransition(()=>{
					PushCanvas(CanvasNum.CRYSTAL_SHOP);
				});
			}else{
				PushCanvas(CanvasNum.CRYSTAL_SHOP);
			}
		},"crystal");
	}

	/// <summary>
	/// Stamina recovery modal. The crystal balance is read once when the modal opens and that
	/// captured value decides between recovering and redirecting to the shop. After a recovery, the
	/// completion modal shows stamina over maximum, and closing it closes this modal and refreshes
	/// the status panel.
	/// </summary>
	public void ShowModalRecoveryVital() {
		int totalCrystal = DataManager.UserLookupResponse.CrystalCount;
		bool IsStaminaMaxNow = DataManager.UserLookupResponse.IsStaminaMaxNow;
		ModalCommon modal = null;
		modal = ModalCommon.ShowRecoverVital (5, totalCrystal, IsStaminaMaxNow, new ModalCommonOptions () {
			useAutoClose = false,
			negativeButtonDelegate = () => {
				modal.CloseTransition (() => {
				});
			},
			positiveButtonDelegate = () => {
				if (totalCrystal > 0) {
					new RecoverStaminaProcedures (this).Start (delegate(List<Message> messageList, bool IsError) {
						if (IsError) {
							return;
						}
						User_UserData_TableJson userData = DataManager.UserLookupResponse.UserData;
						string totalVital = string.Format ("{0}/{1}", userData.stamina, userData.stamina_max);
						ModalCommon.ShowCompleteRecoverVital (totalVital, new ModalCommonOptions () {
							closeButtonDelegate = () => {
								modal.CloseTransition (() => {
									UpdatePlayerStatus ();
								});
							}
						});
					});
				} else {
					ShowCrystalShop (modal);
				}
			},
			closeButtonDelegate = () => {
				modal.CloseTransition (() => {
				});
			}
		});
	}

	/// <summary>
	/// Battle point recovery modal working like ShowModalRecoveryVital, with the captured crystal
	/// balance and a completion text of total over maximum battle points.
	/// </summary>
	public void ShowModalRecoveryBP() {
		int totalCrystal = DataManager.UserLookupResponse.CrystalCount;
		bool IsBPMaxNow = DataManager.UserLookupResponse.IsBPMaxNow;
		ModalCommon modal = null;
		modal = ModalCommon.ShowRecoverBP (5, totalCrystal, IsBPMaxNow, new ModalCommonOptions () {
			useAutoClose = false,
			negativeButtonDelegate = () => {
				if(modal != null){
					modal.CloseTransition(()=>{
					
					});
				}
			},
			positiveButtonDelegate = () => {
				if (totalCrystal > 0) {
					new RecoverBpProcedures (this).Start (delegate(List<Message> messageList, bool IsError) {
						if (IsError) {
							return;
						}
						User_UserData_TableJson userData = DataManager.UserLookupResponse.UserData;
						string totalBP = string.Format ("{0}/{1}", userData.bp_total, userData.bp_max);
						ModalCommon.ShowCompleteRecoverBP (totalBP, new ModalCommonOptions () {
							closeButtonDelegate = () => {
								if(modal != null){
									modal.CloseTransition(()=>{
										UpdatePlayerStatus();
									});
								}
							}
						});
					});
				} else {
					ShowCrystalShop (modal);
				}
			},
			closeButtonDelegate = () => {
				if(modal != null){
					modal.CloseTransition(()=>{
					
					});
				}
			}
		});
	}

	/// <summary>
	/// Pawn box expansion modal. The next maximum is the current maximum plus the extension size: a
	/// box of 100 with an extension of 5 shows 105. Expansion counts as exhausted once the maximum
	/// reaches PawnExtentionLimit.
	/// </summary>
	public void ShowModalExpandCharaLimit() {
		int totalCrystal = DataManager.UserLookupResponse.CrystalCount;
		int pawnCount = DataManager.UserLookupResponse.PawnCount;
		int maxPawn = DataManager.UserLookupResponse.PawnCapacityMax;
		int extensionCharaCrystal = DataManager.UserExtensionGetResponse.PawnExtensionPaymentCrystalCount;
		int extentionCount = DataManager.UserExtensionGetResponse.PawnExtensionCapacityCount;
		int nextMaxPawn = maxPawn + extentionCount;
		string totalPawn = string.Format ("{0}/{1}", pawnCount, maxPawn);
		bool IsExpandLimit = maxPawn >= DataManager.UserLookupResponse.PawnExtentionLimit;
		ModalCommon modal = null;
		modal = ModalCommon.ShowCharaLimit (extensionCharaCrystal, extentionCount, totalPawn, nextMaxPawn, totalCrystal, IsExpandLimit, new ModalCommonOptions () {
			useAutoClose = false, 
			negativeButtonDelegate = () => {
				if(modal != null){
					modal.CloseTransition(()=>{
					
					});
				}
			},
			positiveButtonDelegate = () => {
				if (totalCrystal > 0) {
					new ExpandLimitProcedures (this).Add (DataManager.UserExtensionGetResponse.PawnExtensionId).Start (delegate(List<Message> messageList, bool IsError) {
						if (IsError) {
							return;
						}
						// The completion text pairs the pawn count captured earlier with the
						// maximum re-read after the expansion succeeded.
						string msg = string.Format ("{0}/{1}", pawnCount, DataManager.UserLookupResponse.PawnCapacityMax);
						ModalCommon.ShowCompleteCharaLimit (msg, new ModalCommonOptions () {
							closeButtonDelegate = () => {
								if(modal != null){
									modal.CloseTransition(()=>{
										UpdatePlayerStatus();
									});
								}
							}
						});
					});
				} else {
					ShowCrystalShop (modal);
				}
			},
			closeButtonDelegate = () => {
				if(modal != null){
					modal.CloseTransition(()=>{
					
					});
				}
			}
		});	
	}

	/// <summary>
	/// Sphere box expansion modal working like ShowModalExpandCharaLimit; the current count comes
	/// from the sphere list in UserSphereFindByUserResponse, so that response must be loaded first.
	/// </summary>
	public void ShowModalExpandSphereLimit() {
		DorrotoGiftUserSphereFindByUserResultData data = DataManager.UserSphereFindByUserResponse.result;
		int totalCrystal = DataManager.UserLookupResponse.CrystalCount;
		int sphereCount = data.list.Count ();
		int maxCount = DataManager.UserLookupResponse.SphereCapacityMax;
		int extensionSphereCrystal = DataManager.UserExtensionGetResponse.SphereExtensionPaymentCrystalCount;
		int extensionCount = DataManager.UserExtensionGetResponse.SphereExtensionCapacityCount;
		int nextMaxCount = maxCount + extensionCount;
		string totalSphere = string.Format ("{0}/{1}", sphereCount, maxCount);
		bool isExpandLimit = maxCount >= DataManager.UserLookupResponse.SphereExtentionLimit;
		ModalCommon modal = null;
		modal = ModalCommon.ShowSphereLimit (extensionSphereCrystal, extensionCount, totalSphere, nextMaxCount, totalCrystal, isExpandLimit, new ModalCommonOptions () { 
			useAutoClose = false, 
			negativeButtonDelegate = () => {
				if(modal != null){
					modal.CloseTransition(()=>{
					
					});
				}
			},
			positiveButtonDelegate = () => {
				if (totalCrystal > 0) {
					new ExpandLimitProcedures (this).Add (DataManager.UserExtensionGetResponse.SphereExtensionId).Start (delegate(List<Message> messageList, bool IsError) {
						if (IsError) {
							return;
						}
						// The completion text pairs the sphere count captured earlier with the
						// maximum re-read after the expansion.
						string msg = string.Format ("{0}/{1}", sphereCount, DataManager.UserLookupResponse.SphereCapacityMax);
						ModalCommon.ShowCompleteSphereLimit (msg, new ModalCommonOptions () {
							closeButtonDelegate = () => {
								if(modal != null){
									modal.CloseTransition(()=>{
										UpdatePlayerStatus();
									});
								}
							}
						});
					});
				} else {
					ShowCrystalShop (modal);
				}
			},
			closeButtonDelegate = () => {
				if(modal != null){
					modal.CloseTransition(()=>{
					
					});
				}
			}
		});
	}
	#endregion

	#region Canvas Chara
	/// <summary>
	/// Dispatches character menu buttons. Several entries share SELECT_CHARA or SELECT_SPHERE, and
	/// the CharaType or SphereType set just before the push decides which mode that screen runs in.
	/// Stored table view positions are reset before any list opens.
	/// </summary>
	public void OnTappedButtonChara(Chara.CharaButtonNum index) {
		if (IsNaviButtonLock) {
			return;
		}
		currentNaviButton = Constants.GlobalNaviNum.NONE;
		DataManager.ResetTableViewStartPosition ();
		DataManager.ResetTableViewAnchoredPosition ();

		switch (index) {
		case Chara.CharaButtonNum.EDIT:
			DataManager.CharaType = Constants.CharaNum.EDIT;
			DataManager.InitEditMainParty ();
			PushCanvas (CanvasNum.EDIT_PARTY);
			break;
		case Chara.CharaButtonNum.CHARA_LIST:
			DataManager.CharaType = Constants.CharaNum.LIST;
			PushCanvas (CanvasNum.SELECT_CHARA);
			break;
		case Chara.CharaButtonNum.STRENGTHEN:
			DataManager.CharaType = Constants.CharaNum.STRENGTHEN;
			PushCanvas (CanvasNum.SELECT_CHARA);
			break;
		case Chara.CharaButtonNum.EVOLUTION:
			DataManager.CharaType = Constants.CharaNum.EVOLUTION;
			PushCanvas (CanvasNum.SELECT_CHARA);
			break;
		case Chara.CharaButtonNum.CHARA_SELL:
			DataManager.CharaType = Constants.CharaNum.SELL;
			PushCanvas (CanvasNum.SELECT_MATERIAL);
			break;
		case Chara.CharaButtonNum.BOOK:
			DataManager.CharaType = Constants.CharaNum.BOOK;
			DataManager.BookType = CharaBook.BookTabNum.RARE1;
			PushCanvas (CanvasNum.CHARA_BOOK);
			break;
		case Chara.CharaButtonNum.SPHERE_LIST:
			DataManager.SphereType = Constants.SphereNum.LIST;
			PushCanvas (CanvasNum.SELECT_SPHERE);
			break;
		case Chara.CharaButtonNum.SPHERE_SELL:
			DataManager.SphereType = Constants.SphereNum.SELL;
			PushCanvas (CanvasNum.SELECT_SPHERE);
			break;
		}
	}

	/// <summary>
	/// SELECT mode opens the sphere list for equipping, as opposed to the LIST and SELL modes set
	/// from the character menu.
	/// </summary>
	public void OnTappedButtonEquipSphere() {
		DataManager.SphereType = Constants.SphereNum.SELECT;
		SoundManager.PlaySE (SeNum.UI_TAP);
		PushCanvas (CanvasNum.SELECT_SPHERE);
	}

	/// <summary>
	/// Reuses whatever CharaType is already set, so the character list opens in the mode of the
	/// current flow.
	/// </summary>
	public void OnTappedButtonEditChara() {
		SoundManager.PlaySE (SeNum.UI_TAP);
		PushCanvas (CanvasNum.SELECT_CHARA);
	}

	public void OnTappedButtonEditParty() {
		SoundManager.PlaySE (SeNum.UI_TAP);
		PushCanvas (CanvasNum.EDIT_PARTY);
	}

	public void OnTappedButtonCharaDetail() {
		SoundManager.PlaySE (SeNum.UI_TAP);
		PushCanvas (CanvasNum.CHARA_DETAIL);
	}

	public void OnTappedButtonStrengthen() {
		SoundManager.PlaySE (SeNum.UI_TAP);
		PushCanvas (CanvasNum.CHARA_STRENGTHEN);
	}

	public void OnTappedButtonStrengthenResult() {
		SoundManager.PlaySE (SeNum.UI_TAP);
		PushCanvas (CanvasNum.RESULT_STRENGTHEN);
	}

	public void OnTappedButtonMaterialChara() {
		SoundManager.PlaySE (SeNum.UI_TAP);
		PushCanvas (CanvasNum.SELECT_MATERIAL);
	}

	public void OnTappedButtonEvolution() {
		SoundManager.PlaySE (SeNum.UI_TAP);
		PushCanvas (CanvasNum.CHARA_EVOLUTION);
	}

	public void OnTappedButtonEvolutionResult() {
		SoundManager.PlaySE (SeNum.UI_TAP);
		PushCanvas (CanvasNum.RESULT_EVOLUTION);
	}
	#endregion

	#region Canvas Friend
	/// <summary>
	/// Dispatches friend menu buttons. FRIEND_LIST is shared, and FriendListType selects the plain
	/// list or the battle point friend list, with the gift flow using a third mode.
	/// </summary>
	public void OnTappedButtonFriend(Friend.FriendButtonNum index) {
		if (IsNaviButtonLock) {
			return;
		}
		currentNaviButton = Constants.GlobalNaviNum.NONE;

		switch (index) {
		case Friend.FriendButtonNum.LIST:
			new Procedures (this, true).DorrotoGiftFriendFindByUserRequest (delegate(Message m) {
				if (m.IsShowDialog) {
					return;
				}
				DataManager.FriendListType = Constants.FriendListNum.LIST;
				PushCanvas (CanvasNum.FRIEND_LIST);
			});
			break;
		case Friend.FriendButtonNum.REQUEST:
			new Procedures (this, true).DorrotoGiftFriendRequestFindByRequestListRequest (delegate(Message m) {
				if (m.IsShowDialog) {
					return;
				}
				PushCanvas (CanvasNum.FRIEND_APPLY);
			});
			break;
		case Friend.FriendButtonNum.SEARCH:
			PushCanvas (CanvasNum.FRIEND_SEARCH);
			break;
		case Friend.FriendButtonNum.BP:
			new Procedures (this, true).DorrotoGiftFriendFindBPFriendRequest (delegate(Message m) {
				if (m.IsShowDialog) {
					return;
				}
				DataManager.FriendListType = Constants.FriendListNum.BP;
				PushCanvas (CanvasNum.FRIEND_LIST);
			});
			break;
		}
	}
	#endregion

	#region Canvas Gacha
	/// <summary>
	/// Draws from the given gacha. Single and gift types call the one-draw procedure; every other
	/// type calls the ten-draw procedure. Pawn capacity is checked before either.
	/// </summary>
	public void OnTappedGachaButton(int gachaID) {
		if (!CanPlayGacha ()) {
			return;
		}
		if (DataManager.GachaType == Constants.GachaTypeNum.CRYSTAL_SINGLE || DataManager.GachaType == Constants.GachaTypeNum.GIFT || DataManager.GachaType == Constants.GachaTypeNum.GOLD_SINGLE) {
			new GachaPlay1OnlyProcedures (this).Add (gachaID).Start (delegate(List<Message> messageList, bool IsError) {
				if (IsError) {
					return;
				}
				GotoNextScene ();
			});
		} else {
			new GachaPlay10OnlyProcedures (this).Add (gachaID, false).Start (delegate(List<Message> messageList, bool IsError) {
				if (IsError) {
					return;
				}
				GotoNextScene ();
			});
		}
	}

	/// <summary>
	/// When the result screen is already shown, it is re-initialized in place, because PushCanvas
	/// would ignore a push of the current screen.
	/// </summary>
	private void GotoNextScene() {
		if (currentCanvasIndex == CanvasNum.GACHA_RESULT) {
			GachaResultNavigation gachaResultNavigation = currentCanvas.GetComponent<GachaResultNavigation> ();
			if (gachaResultNavigation != null) {
				gachaResultNavigation.AgainInit ();
			} else {
				GFTLog.E ("failure GetComponent GachaResultNavigation", true);
			}
		} else {
			PushCanvas (CanvasNum.GACHA_RESULT);
		}
	}

	/// <summary>
	/// Positive button of the gacha result modal. A player who cannot afford another draw is sent
	/// to quests for gold and gift types, or to the crystal shop with IsGoShop set for crystal
	/// types. Otherwise the same gacha is drawn again, with id 0 when none is selected.
	/// </summary>
	public void OnTappedModalPositiveButton() {
		if (!CanPlayGacha ()) {
			return;
		}
		if (IsUnderPossession ()) {
			UpdatePlayerStatus ();
			if (DataManager.GachaType == Constants.GachaTypeNum.GOLD_SINGLE || DataManager.GachaType == Constants.GachaTypeNum.GOLD_BUNDLE || DataManager.GachaType == Constants.GachaTypeNum.GIFT) {
				OnTappedButtonHome (Home.HomeButtonNum.QUEST);
			} else {
				DataManager.IsGoShop = true;
				OnTappedButtonShop (Shop.ShopButtonNum.BUY);
			}
		} else {
			int gachaId = 0;
			if (DataManager.Select_Gacha != null) {
				gachaId = DataManager.Select_Gacha.id.Value;
			}
			OnTappedGachaButton (gachaId);
		}
	}

	/// <summary>
	/// Returns to the gacha tab root, removing everything above it from the stack.
	/// </summary>
	public void OnTappedGachaBackButton() {
		UpdatePlayerStatus ();
		PopCanvas (CanvasNum.GACHA);
	}

	/// <summary>
	/// True when the balance is below the price. Gold and gift types are priced in gold, others in
	/// crystals. With no gacha selected the price stays 0, so the result is false: holding 250
	/// crystals against a price of 300 gives true, against no selection gives false.
	/// </summary>
	public bool IsUnderPossession() {
		int payment = 0;
		int possession = (DataManager.GachaType == Constants.GachaTypeNum.GOLD_BUNDLE || DataManager.GachaType == Constants.GachaTypeNum.GOLD_SINGLE || DataManager.GachaType == Constants.GachaTypeNum.GIFT) ? PossessionValue ("gold") : PossessionValue ("crystal");
		if (DataManager.Select_Gacha != null) {
			payment = PaymentValue ();
		}
		return possession < payment;
	}

	/// <summary>
	/// Single-draw types use amount, bundle types use amount10. A running bonus term with a
	/// remaining bonus count replaces that with the bonus price for the same draw size. Without a
	/// selected gacha, or for a type not listed, the default of 99 is returned.
	/// </summary>
	public int PaymentValue() {
		int payment = 99;
		if (DataManager.Select_Gacha != null) {
			switch (DataManager.GachaType) {
			case Constants.GachaTypeNum.CRYSTAL_SINGLE:
			case Constants.GachaTypeNum.GIFT:
			case Constants.GachaTypeNum.GOLD_SINGLE:
				payment = DataManager.Select_Gacha.amount.Value;
				if (DataManager.Select_Gacha.bonus.term.Value && DataManager.Select_Gacha.bonus.count > 0) {
					payment = DataManager.Select_Gacha.data.bonus.amount.single.Value;
				}
				break;
			case Constants.GachaTypeNum.CRYSTAL_BUNDLE:
			case Constants.GachaTypeNum.GOLD_BUNDLE:
				payment = DataManager.Select_Gacha.amount10.Value;
				if (DataManager.Select_Gacha.bonus.term.Value && DataManager.Select_Gacha.bonus.count10 > 0) {
					payment = DataManager.Select_Gacha.data.bonus.amount.bundle.Value;
				}
				break;
			}
		}
		return payment;
	}

	/// <summary>
	/// Only the exact string "crystal" returns crystals; any other category returns gold. Returns 0
	/// when no user data is loaded.
	/// </summary>
	public int PossessionValue(string paymentCategory) {
		if (DataManager.UserLookupResponse != null && DataManager.UserLookupResponse.result.data != null) {
			if (paymentCategory.Equals ("crystal")) {
				return DataManager.UserLookupResponse.CrystalCount;
			}
			return DataManager.UserLookupResponse.GoldCount;
		}
		return 0;
	}

	/// <summary>
	/// Null when no gacha is selected; otherwise the selected gacha's memo text.
	/// </summary>
	public string currentGachaBonus() {
		return DataManager.Select_Gacha != null ? DataManager.Select_Gacha.memo : null;
	}

	/// <summary>
	/// Only pawn capacity gates gacha; the sphere capacity check used for quests is not applied
	/// here.
	/// </summary>
	public bool CanPlayGacha() {
		if (DataManager.IsOverPawnCapacity ()) {
			ShowModalPawnOverCapacity (ModalOverCapacity.OverPawnType.GACHA);
			return false;
		}
		return true;
	}
	#endregion

	#region Canvas Gift
	/// <summary>
	/// Dispatches gift menu buttons. The list starts on the acquisition tab with no gift selected,
	/// and each screen is pushed only after its coupon data loads.
	/// </summary>
	public void OnTappedButtonGift(Gift.GiftButtonNum index) {
		if (IsNaviButtonLock) {
			return;
		}
		currentNaviButton = Constants.GlobalNaviNum.NONE;

		switch (index) {
		case Gift.GiftButtonNum.LIST:
			DataManager.GiftType = GiftList.ListTabNum.ACQUISITION;
			DataManager.Select_Gift = null;
			new CouponListUpAddProcedures (this).Start (delegate(List<Message> messageList, bool IsError) {
				if (IsError) {
					return;
				}
				PushCanvas (CanvasNum.GIFT_LIST);
			});
			break;
		case Gift.GiftButtonNum.HISTORY:
			new CouponHistoryProcedures (this).Start (delegate(List<Message> messageList, bool IsError) {
				if (IsError) {
					return;
				}
				PushCanvas (CanvasNum.GIFT_HISTORY);
			});
			break;
		}
	}

	public void OnTappedButtonGiftDetail() {
		PushCanvas (CanvasNum.GIFT_DETAIL);
	}

	/// <summary>
	/// The next step depends on the gift list tab: acquired gifts go to the friend list in GIFT
	/// mode to choose a recipient, received gifts go to the return screen. Any other tab does
	/// nothing.
	/// </summary>
	public void OnTappedButtonGiftReturn() {
		if (DataManager.GiftType == GiftList.ListTabNum.ACQUISITION) {
			new Procedures (this, true).DorrotoGiftFriendFindByUserRequest (delegate(Message m) {
				if (m.IsShowDialog) {
					return;
				}
				DataManager.FriendListType = Constants.FriendListNum.GIFT;
				PushCanvas (CanvasNum.FRIEND_LIST);
			});
		} else if (DataManager.GiftType == GiftList.ListTabNum.RECEIPT) {
			new Procedures (this, true).DorrotoGiftUserGiftCouponListUpAddRequest (delegate(Message m) {
				if (m.IsShowDialog) {
					return;
				}
				PushCanvas (CanvasNum.GIFT_RETURN);
			});
		}
	}

	public void OnTappedButtonGiftResult() {
		PushCanvas (CanvasNum.GIFT_RESULT);
	}

	/// <summary>
	/// Shows the gift code confirmation modal with no options.
	/// </summary>
	public void ShowModalConfirmPurchaseGift() {
		ModalConfirmGiftCode.Show (null);
	}
	#endregion
	
	#region Screen Transitions
	/// <summary>
	/// Drops the top screen and shows the one below. The stack needs at least two entries, since
	/// reading the new top of an empty list throws ArgumentOutOfRangeException. When a single
	/// screen remains, the tab highlight is restored for it. Example: [HOME, QUEST,
	/// SELECT_NORMAL_QUEST] becomes [HOME, QUEST] and QUEST loads.
	/// </summary>
	public void PopCanvas() {
		canvasIndexList.RemoveAt (canvasIndexList.Count - 1);
		CanvasNum cahaseCanvasIndex = canvasIndexList [canvasIndexList.Count - 1];
		if (canvasIndexList.Count == 1) {
			currentNaviButton = GetNaviButton (cahaseCanvasIndex);
		}
		if (currentCanvasIndex != cahaseCanvasIndex) {
			UnLoadAddCanvas ();
		}
	}

	/// <summary>
	/// Trims the stack back to the last occurrence of the given screen and does nothing when it is
	/// absent. Example: [HOME, GACHA, GACHA_RESULT] with GACHA finds index 1, removes one entry
	/// starting at index 2, and leaves [HOME, GACHA].
	/// </summary>
	public void PopCanvas (CanvasNum canvas) {
		int index = canvasIndexList.FindLastIndex (c => c == canvas);
		if (index >= 0) {
			canvasIndexList.RemoveRange (index+1, canvasIndexList.Count - (index+1));
			if (canvasIndexList.Count == 1) {
				currentNaviButton = GetNaviButton (canvas);
			}
			if (currentCanvasIndex != canvas) {
				UnLoadAddCanvas ();
			}
		}
	}

	/// <summary>
	/// Pushing the screen already shown is ignored. The check uses currentCanvasIndex, which
	/// changes only when a load completes, so a push made during an async load compares against the
	/// previous screen.
	/// </summary>
	public void PushCanvas(CanvasNum index) {
		if (currentCanvasIndex != index) {
			canvasIndexList.Add (index);
			UnLoadAddCanvas ();			
		}
	}

	/// <summary>
	/// With a canvas loaded, the bar is locked and the old canvas slides out while the backdrop,
	/// bar and panel animate toward the row for the new top of the stack; CallbackSlideout
	/// continues the transition. Nothing further runs when the current canvas has no CanvasBase.
	/// The very first load has nothing to remove and instead loads directly and brings the bar and
	/// panel in.
	/// </summary>
	private void UnLoadAddCanvas() {
		if (currentCanvasIndex != CanvasNum.NONE) {
			LockNaviButton ();
			CanvasBase canvas = currentCanvas.GetComponent<CanvasBase> ();
			if (canvas != null) {
				canvas.CallbackFinishSlideout (CallbackSlideout);
				canvas.Slideout ();
				BgFadeout ();
				NaviFadeout ();
				StatusPanelFadeout ();
			}
		} else {
			LoadCanvas ();
			InitFadein ();
		}
	}

	/// <summary>
	/// Last step of a transition: the new canvas allows scrolling and the bar buttons unlock with
	/// the active tab disabled.
	/// </summary>
	public void CallbackSlidein() {
		CanvasBase canvas = currentCanvas.GetComponent<CanvasBase> ();
		if (canvas != null) {
			canvas.ScrollUnlock ();
			UnlockNaviButton ();
		}
	}

	/// <summary>
	/// Removes the outgoing canvas and starts loading the new stack top. A root object with the
	/// screen's name and no "(Clone)" suffix is one placed in the scene, so it is only deactivated
	/// for reuse; a prefab instance is destroyed. A forced collection and an asset unload then run
	/// before the next prefab loads.
	/// </summary>
	public void CallbackSlideout() {
		if (currentCanvas != null) {
			// currentCanvasIndex still names the outgoing screen here, because it is replaced only
			// when LoadInstance finishes.
			Transform canvas = GameObjectHelper.GetRootObjects(false).Find (c => c.name == canvasDictonary[currentCanvasIndex].canvasName && !c.name.Contains("(Clone)"));

			if (canvas != null) {
				canvas.gameObject.SetActive (false);
				GFTLog.D ("CallbackSlideout = SetActive (false)", true);
			} else {
				Destroy (currentCanvas);
				GFTLog.D ("CallbackSlideout = Destroy (currentCanvas)", true);
			}
			currentCanvas = null;
		}
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		LoadBg ();
		LoadCanvas ();
	}

	/// <summary>
	/// Always loads the current top of the stack; the coroutine publishes its result through
	/// currentCanvas and currentCanvasIndex, not through the local passed in.
	/// </summary>
	private void LoadCanvas() {
		CanvasNum canvasIndex = canvasIndexList [canvasIndexList.Count - 1];

		GameObject canvasInstance = null;
		StartCoroutine (LoadInstance (canvasInstance, canvasIndex));
	}

	/// <summary>
	/// Loads the screen prefab asynchronously, checking once per frame. A missing prefab falls back
	/// to a scene object of the same name, which is reactivated. The new canvas becomes current, is
	/// initialized, and starts sliding in together with the backdrop, bar and panel changes.
	/// </summary>
	private IEnumerator LoadInstance(GameObject instance, CanvasNum index) {
		CanvasInfo canvasInfo = canvasDictonary[index];
		ResourceRequest resourceRequest = Resources.LoadAsync (canvasInfo.canvasPath);
		while (!resourceRequest.isDone) {
			yield return null;
		}
		GameObject prefab = resourceRequest.asset as GameObject;

		if (prefab != null) {
			instance = Instantiate (prefab);
		} else {
			Transform preparedTransform = GameObjectHelper.GetRootObjects (true).Find (c => c.name == canvasDictonary [index].canvasName);
			if (preparedTransform != null) {
				instance = preparedTransform.gameObject;
				instance.SetActive (true);
			}
		}

		//init
		if (instance != null) {
			currentCanvas = instance;
			currentCanvasIndex = index;
			CanvasBase canvasBase = currentCanvas.GetComponent<CanvasBase> ();
			if (canvasBase != null) {
				canvasBase.Init ();
				// Slidein starts one frame after Init rather than in the same frame.
				yield return null;
				canvasBase.CallbackFinishSlidein (CallbackSlidein);
				canvasBase.Slidein ();
				BgFadein ();
				NaviFadein ();
				StatusPanelFadein ();
			}
			// Only the Home canvas is given the main camera as its world camera.
			if (currentCanvasIndex == CanvasNum.HOME) {
				currentCanvas.GetComponent<Canvas> ().worldCamera = mainCamera;
			}
		} else {
			// If neither a prefab nor a scene object exists, an error modal is shown and closing
			// it reloads the active scene.
			ModalCommon.ShowDoNotFindGameObject (canvasInfo.canvasName, new ModalCommonOptions () {
				closeButtonDelegate = () => {
					UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
				}
			});
		}
	}

	private void LoadBg() {
		CanvasNum index = canvasIndexList [canvasIndexList.Count - 1];
		if (currentBgIndex != canvasDictonary [index].bgNum) {
		}
	}

	/// <summary>
	/// Runs as the old canvas leaves, only when the backdrop must change. Leaving BASE shows the
	/// sphere and sky and fades the flat image out, deactivating it at the end. Leaving WORLD
	/// activates the flat image and fades it in; its completion hides the sphere and records the
	/// new backdrop. With NONE nothing happens here.
	/// </summary>
	private void BgFadeout() {
		CanvasNum index = canvasIndexList [canvasIndexList.Count - 1];
		if (currentBgIndex != canvasDictonary [index].bgNum) {
			if (currentBgIndex == BgNum.BASE) {
				sphereBg.SetActive (true);
				imageSky.SetActive(true);
				AlphaFade alphaFade = canvasBg.GetComponent<AlphaFade> ();
				alphaFade.Fadeout (CompleteBgFadeoutHandler, Constants.ANIMATION_TIME);
			} else if (currentBgIndex == BgNum.WORLD) {
				canvasBg.SetActive (true);
				AlphaFade alphaFade = canvasBg.GetComponent<AlphaFade> ();
				alphaFade.Fadein (CompleteBgFadeinHandler, Constants.ANIMATION_TIME);
			}
		}
	}

	/// <summary>
	/// Runs as the new canvas arrives and settles backdrop bookkeeping. From BASE the new value is
	/// just recorded. From WORLD, if the fade-in completion has not yet fired, the sphere and sky
	/// are reactivated and the new value recorded. On the first load a BASE screen fades the flat
	/// image in, while a WORLD screen only records its value.
	/// </summary>
	private void BgFadein() {
		CanvasNum index = canvasIndexList [canvasIndexList.Count - 1];
		if (currentBgIndex != canvasDictonary [index].bgNum) {
			if (currentBgIndex == BgNum.BASE) {
				currentBgIndex = canvasDictonary [index].bgNum;
			} else if (currentBgIndex == BgNum.WORLD) {
				sphereBg.SetActive (true);
				imageSky.SetActive(true);
				currentBgIndex = canvasDictonary [index].bgNum;
			} else if (canvasDictonary [index].bgNum == BgNum.BASE) {
				AlphaFade alphaFade = canvasBg.GetComponent<AlphaFade> ();
				alphaFade.Fadein (CompleteBgFadeinHandler, Constants.ANIMATION_TIME);
			} else {
				currentBgIndex = canvasDictonary [index].bgNum;
			}
		}
	}

	/// <summary>
	/// Reads the stack top when the fade ends, so a push made during the fade records the newest
	/// screen's backdrop.
	/// </summary>
	private void CompleteBgFadeinHandler() {
		sphereBg.SetActive (false);
		imageSky.SetActive(false);
		CanvasNum index = canvasIndexList [canvasIndexList.Count - 1];
		currentBgIndex = canvasDictonary [index].bgNum;
	}

	/// <summary>
	/// Deactivates the flat image once it has faded out, leaving only the sphere backdrop active.
	/// </summary>
	private void CompleteBgFadeoutHandler() {
		canvasBg.SetActive (false);
	}
	
	/// <summary>
	/// Runs as the old canvas leaves and only ever hides the bar: when the target row disables it
	/// and it is shown, it slides down by its height plus 36 and the flag is updated. Showing it
	/// again is left to NaviFadein.
	/// </summary>
	private void NaviFadeout() {
		CanvasNum index = canvasIndexList [canvasIndexList.Count - 1];
		if (currentEnableNavi != canvasDictonary [index].enableNavi) {
			if (!canvasDictonary [index].enableNavi) {
				RectTransform navigationRect = navigation.GetComponent<RectTransform> ();
				Vector2 anchoredPosition = navigationRect.anchoredPosition;
				anchoredPosition.y -= (navigationRect.sizeDelta.y + 36.0f);
				iTweenUIExtensions.MoveTo (navigationRect, anchoredPosition, 
					Constants.ANIMATION_TIME, 0f, 
					iTween.EaseType.easeInOutSine, CompleteNaviFadeoutHandler);
				currentEnableNavi = canvasDictonary[index].enableNavi;
			}
		}
	}

	/// <summary>
	/// Runs as the new canvas arrives and only ever shows the bar: when the target row enables it
	/// and it is hidden, it slides back to y = 0.
	/// </summary>
	private void NaviFadein() {
		CanvasNum index = canvasIndexList [canvasIndexList.Count - 1];
		if (currentEnableNavi != canvasDictonary [index].enableNavi) {
			if (canvasDictonary [index].enableNavi) {
				RectTransform navigationRect = navigation.GetComponent<RectTransform> ();
				Vector2 anchoredPosition = navigationRect.anchoredPosition;
				anchoredPosition.y = 0;
				iTweenUIExtensions.MoveTo (navigationRect, anchoredPosition, 
					Constants.ANIMATION_TIME, 0f, 
					iTween.EaseType.easeInOutSine, CompleteNaviFadeoutHandler);
				currentEnableNavi = canvasDictonary[index].enableNavi;
			}
		}
	}

	private void CompleteNaviFadeoutHandler() {
	}

	private void CompleteNaviFadeinHandler() {
	}

	/// <summary>
	/// Status panel counterpart of NaviFadeout: it slides up by its own height when the target row
	/// hides the panel.
	/// </summary>
	private void StatusPanelFadeout() {
		CanvasNum index = canvasIndexList [canvasIndexList.Count - 1];
		if (currentEnableStatusPanel != canvasDictonary [index].enableStatusPanel) {
			if (!canvasDictonary [index].enableStatusPanel) {
				RectTransform statusPanelRect = statusPanel.GetComponent<RectTransform> ();
				Vector2 anchoredPosition = statusPanelRect.anchoredPosition;
				anchoredPosition.y += statusPanelRect.sizeDelta.y;
				iTweenUIExtensions.MoveTo (statusPanelRect, anchoredPosition, 
					Constants.ANIMATION_TIME, 0f, 
					iTween.EaseType.easeInOutSine, CompleteStatusStatusPanelFadeoutHandler);
				currentEnableStatusPanel = canvasDictonary[index].enableStatusPanel;
			}
		}
	}

	/// <summary>
	/// Status panel counterpart of NaviFadein: it slides back to y = 0 when the target row shows
	/// the panel.
	/// </summary>
	private void StatusPanelFadein() {
		CanvasNum index = canvasIndexList [canvasIndexList.Count - 1];
		if (currentEnableStatusPanel != canvasDictonary [index].enableStatusPanel) {
			if (canvasDictonary [index].enableStatusPanel) {
				RectTransform statusPanelRect = statusPanel.GetComponent<RectTransform> ();
				Vector2 anchoredPosition = statusPanelRect.anchoredPosition;
				anchoredPosition.y = 0;
				iTweenUIExtensions.MoveTo (statusPanelRect, anchoredPosition, 
					Constants.ANIMATION_TIME, 0f, 
					iTween.EaseType.easeInOutSine, CompleteStatusStatusPanelFadeinHandler);
				currentEnableStatusPanel = canvasDictonary[index].enableStatusPanel;
			}
		}
	}

	private void CompleteStatusStatusPanelFadeoutHandler() {
	}

	private void CompleteStatusStatusPanelFadeinHandler() {
	}

	/// <summary>
	/// First load only: reverses InitDisplay. The bar moves to y = 0 and the panel moves down by
	/// its own height, back to where it stood before InitDisplay.
	/// </summary>
	private void InitFadein() {
		RectTransform navigationRect = navigation.GetComponent<RectTransform> ();
		Vector2 navigationAnchoredPosition = navigationRect.anchoredPosition;
		navigationAnchoredPosition.y = 0;
		iTweenUIExtensions.MoveTo (navigationRect, navigationAnchoredPosition, 
			Constants.ANIMATION_TIME, 0f, 
			iTween.EaseType.easeInOutSine, CompleteStatusInitFadeinHandler);

		RectTransform statusPanelRect = statusPanel.GetComponent<RectTransform> ();
		Vector2 statusPanelAnchoredPosition = statusPanelRect.anchoredPosition;
		statusPanelAnchoredPosition.y -= statusPanelRect.sizeDelta.y;
		iTweenUIExtensions.MoveTo (statusPanelRect, statusPanelAnchoredPosition, 
			Constants.ANIMATION_TIME, 0f, 
			iTween.EaseType.easeInOutSine, CompleteStatusInitFadeinHandler);
	}

	private void CompleteStatusInitFadeinHandler() {
	}
	#endregion

	#region Go to battle
	/// <summary>
	/// Hides the bar and panel with the same offsets as InitDisplay and slides the current canvas
	/// out without a completion callback, so no next canvas loads. The scene change starts from the
	/// status panel tween's completion.
	/// </summary>
	private void GetoBattle() {
		RectTransform navigationRect = navigation.GetComponent<RectTransform> ();
		Vector2 navigationAnchoredPosition = navigationRect.anchoredPosition;
		navigationAnchoredPosition.y -= (navigationRect.sizeDelta.y + 36.0f);
		iTweenUIExtensions.MoveTo (navigationRect, navigationAnchoredPosition, 
			Constants.ANIMATION_TIME, 0f, 
			iTween.EaseType.easeInOutSine, null);

		RectTransform statusPanelRect = statusPanel.GetComponent<RectTransform> ();
		Vector2 statusPanelAnchoredPosition = statusPanelRect.anchoredPosition;
		statusPanelAnchoredPosition.y += statusPanelRect.sizeDelta.y;
		iTweenUIExtensions.MoveTo (statusPanelRect, statusPanelAnchoredPosition, 
			Constants.ANIMATION_TIME, 0f, 
			iTween.EaseType.easeInOutSine, CompleteGotoBattleHandler);

		if (currentCanvas != null) {
			CanvasBase canvas = currentCanvas.GetComponent<CanvasBase> ();
			if (canvas != null) {
				canvas.Slideout ();
			}
		}
	}

	/// <summary>
	/// Fades out the music and fades the camera to black over SCENE_FADE_TIME, then loads the
	/// Battle scene.
	/// </summary>
	private void CompleteGotoBattleHandler() {
		SoundManager.FadeoutBGM ();
		CameraFade.StartAlphaFade (Color.black, false, Constants.SCENE_FADE_TIME, 0.0f, () => {
			ComUtil.SceneLoad ("Battle");
		});
	}
	#endregion
}
