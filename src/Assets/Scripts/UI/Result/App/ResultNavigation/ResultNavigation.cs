/*
 * Runs the sequence of result screens after a quest or battle. Each page is a canvas prefab,
 * loaded asynchronously from Resources by the name that canvasDictionary holds for currentPage; it
 * replaces the previous canvas, which is destroyed. The Next button advances currentPage, and
 * IsEndOfPage decides when the sequence is over and the scene fades to Navigation. IsEndOfPage
 * relies on the shouldShowCanvasBonus and shouldShowCanvasFriend flags, which are computed when
 * the player-experience page loads. The isMoving flag, together with the current canvas's own
 * IsMoving and IsAnimating state, ignores a Next tap during a slide and makes a tap during an
 * animation only skip it. ShowNewChara swaps in a new-character page, and the Back button returns
 * from it to the bonus page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;
using UniRx;
using System;
using StansAssets.Animation;

/**
 * @class ResultNavigation
 */ 
public class ResultNavigation : PriveFenClientBaseBehaviour {
	/**
	 * @enum GroupButtonKind
	 */ 
	enum GroupButtonKind {
		NEXT,
		BACK,
		CANCEL,
		REQUEST,
		MAX
	}
	/**
	 * @enum ResultPageNum
	 * @brief 各Canvasの種類
	 */ 
	enum ResultPageNum {
		/// <summary>
		/// NEW_CHARACTER is -1, so the regular pages start at 0 and currentPage++ steps through
		/// PLAYER_EXPERIENCE to BATTLE in declaration order. NEW_CHARACTER is set by direct
		/// assignment in CompleteSlideOutHandler.
		/// </summary>
		NEW_CHARACTER = -1,
		PLAYER_EXPERIENCE,
		CHARACTER_EXPERIENCE,
		BONUS,
		FRIEND,
		BATTLE
	}

	/**
	 * @property canvasDictionary
	 * 
	 * @brief Canvas一覧
	 */ 
	private Dictionary<ResultPageNum, string> canvasDictionary = new Dictionary<ResultPageNum, string>() {
		{ResultPageNum.NEW_CHARACTER, "CanvasResultNewCharacter"},
		{ResultPageNum.PLAYER_EXPERIENCE, "CanvasResultPlayerExperience"},
		{ResultPageNum.CHARACTER_EXPERIENCE, "CanvasResultCharaExperience"},
		{ResultPageNum.BONUS, "CanvasResultBonus"},
		{ResultPageNum.FRIEND, "CanvasResultRequestFriend"},
		{ResultPageNum.BATTLE, "CanvasResultBattle"}
	};

	/**
	 * @property currentPage
	 * @brief 現在表示中のCanvasの種類
	 */ 
	private ResultPageNum currentPage;

	/**
	 * @property currentCanvas
	 * @brief 現在表示中のCanvasのGameObject
	 */ 
	private GameObject currentCanvas;

	/**
	 * @property currentOpenIndex
	 * @brief 現在モーダルで開いているResultBonusの種類
	 */ 
	private ResultBonus.ResultBonusIndex currentOpenIndex = ResultBonus.ResultBonusIndex.NONE;
	/// <summary>
	/// Holds the index last passed to ShowNewChara, and NONE until that call.
	/// </summary>
	public ResultBonus.ResultBonusIndex CurrentOpenIndex {
		get {return currentOpenIndex;}
	}

	/**
	 * @property newChara
	 * @brief 新キャラのデータ
	 */ 
	private CharaInfo newChara = new CharaInfo();

	/**
	 * @property shouldShowCanvasBonus
	 * クリア報酬のCanvasを表示すべきか
	 */ 
	private bool shouldShowCanvasBonus = true;

	/**
	 * @property shouldShowCanvasFriend
	 * フレンド申請のCanvasを表示すべきか
	 */ 
	private bool shouldShowCanvasFriend = true;

	/**
	 * @property groupButton
	 * 
	 * @brief 各Canvasで表示されるボタン一覧
	 */ 
	[SerializeField]
	GameObject[] groupButton;
	
	/**
	 * @property titleObject
	 * @brief タイトル・Canvasのルート
	 */ 
	[SerializeField]
	GameObject titleObject;

	/**
	 * @property windowTitle
	 * @brief 各Canvasのタイトル
	 */ 
	[SerializeField]
	Text windowTitle;

	/**
	 * @property isMoving
	 * 移動中かのフラグ
	 */ 
	bool isMoving;

	void Awake () {
		isMoving = false;
		initButton();

		// Multi-player battles start on BATTLE and skip the experience, bonus and friend pages.
		if(DataManager.BattleType != Constants.BattleNum.MULTI) {
			currentPage = ResultPageNum.PLAYER_EXPERIENCE;
		} else {
			currentPage = ResultPageNum.BATTLE;
		}

		// The load is a coroutine, so currentCanvas stays null for at least a frame.
		// IsMovingForCanvas treats null as moving, which blocks Next until the canvas exists.
		StartCoroutine(LoadCanvasInstance());

		for(int i = 0; i < groupButton.Length; i++) {
			GameObject button = groupButton[i];
			if(i != 0){
				button.SetActive(false);
			}
		}

		// The title starts fully transparent, and StartSlideInHandler restores its alpha when the
		// slide-in begins.
		ComUtil.ChangeColorOfAllObject(titleObject, new Color(1,1,1,0));
	}


	void Start() {
		isMoving = true;

		// The title slides in from local x = -750, and isMoving stays true until
		// CompleteSlideInHandler. iTween invokes both handlers by name on this GameObject, so
		// renaming them breaks the callbacks without a compile error.
		iTween.MoveFrom(titleObject, iTween.Hash("x", -750.0f,
			                                     "time", Constants.ANIMATION_TIME,
			                                     "isLocal", true,
			                                     Constants.ITWEEN_PARAM_ON_START, "StartSlideInHandler",
			                                     Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject,
			                                     Constants.ITWEEN_PARAM_ON_COMPLETE, "CompleteSlideInHandler",
			                                     Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
	}


	void Update () {
	}

	/**
	 * @fn initButton
	 * @brief ボタンリスナー登録
	 */ 
	void initButton() {
		var buttonGroup = transform.FindChild("Mask/GroupButton").gameObject;

		// Nextボタン
		GameObject buttonNext = GameObjectHelper.FindGameObject(buttonGroup, "ButtonNext");
		// ThrottleFirst drops further clicks for BUTTON_DISABLE_TIME milliseconds after the first,
		// so a double tap runs the handler once.
		buttonNext.GetComponent<Button>()
				  .OnClickAsObservable()
				  .ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME))
				  .Subscribe(_ => {
					OnClickNextButton();
			});

		// Cancelボタン
		GameObject buttonCancel = GameObjectHelper.FindGameObject(buttonGroup, "ButtonCancel");
		buttonCancel.GetComponent<Button>()
					.OnClickAsObservable()
					.ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME))
					.Subscribe(_ => {
					OnClickCancelButton();
			});

		// フレンド申請ボタン
		GameObject buttonRequestFriend = GameObjectHelper.FindGameObject(buttonGroup, "ButtonRequestFriend");
		buttonRequestFriend.GetComponent<Button>()
						   .OnClickAsObservable()
						   .ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME))
						   .Subscribe(_ => {
					OnClickRequestFriendButton();
			});

		// 戻るボタン
		GameObject buttonBackLarge = GameObjectHelper.FindGameObject(buttonGroup, "ButtonBackLarge");
		buttonBackLarge.GetComponent<Button>()
					   .OnClickAsObservable()
					   .ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME))
					   .Subscribe(_ => {
					OnClickBackButton();
			});
	}

	void StartSlideInHandler() {
		ComUtil.ChangeColorOfAllObject(titleObject, new Color(1,1,1,1));
	}

	void CompleteSlideInHandler() {
		// The first page's animation starts only after the title finishes sliding in; clearing
		// isMoving then lets Next accept taps.
		CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
		if(script != null) {
			script.StartAnimation();
		}

		isMoving = false;
	}

	/**
	 * @fn CallbackSlideOut
	 * @brief スライドアウト終了のコールバック
	 */ 
	public void CallbackSlideOut() {
		// Registered by OnClickNextButton; currentPage was already advanced, so NextCanvas acts on
		// the page being entered.
		isMoving = false;
		NextCanvas();
	}

	/**
	 * @fn ChangeButton
	 * @brief 現在表示しているCanvasによってボタンを切り替え
	 */ 
	public void ChangeButton() {
		// Button meaning comes from position in groupButton. BONUS shows 0 and hides 1;
		// NEW_CHARACTER hides the title, hides 0 and shows 1; FRIEND hides 0 and shows 2 and 3.
		// Indices not named keep their state, and other pages change nothing.
		if(currentPage == ResultPageNum.BONUS) {
			titleObject.SetActive(true);
			for(int i = 0; i < groupButton.Length; i++) {
				GameObject button = groupButton[i];
				if(i == 0) {
					button.SetActive(true);
				}else if(i == 1) {
					button.SetActive(false);
				}
			}
		}else if(currentPage == ResultPageNum.NEW_CHARACTER) {
			titleObject.SetActive(false);
			for(int i = 0; i < groupButton.Length; i++) {
				GameObject button = groupButton[i];
				if(i == 0) {
					button.SetActive(false);
				}else if(i == 1){
					button.SetActive(true);
				}
			}
		}else if(currentPage == ResultPageNum.FRIEND ) {
			for(int i = 0; i < groupButton.Length; i++) {
				GameObject button = groupButton[i];
				if(i == 0) {
					button.SetActive(false);
				}else if(i == 2 || i == 3){
					button.SetActive(true);
				}
			}
		}
	}


	public void onTappedButtonBattleBPConfirm( int index, bool isNewChallenge) {
		// Stores a one-based value (index 0 gives bp 1) and makes the current encounter the target
		// before fading to Navigation.
		DataManager.bp = index + 1;
		DataManager.Target_Encounter_id = DataManager.Encounter.id.Value;
		CameraFade.StartAlphaFade(Color.black, false, Constants.SCENE_FADE_TIME, 0f, () => {
			ComUtil.SceneLoad( "Navigation" );
		});
	}

	/**
	 * @fn ShowNewChara
	 * @brief 新キャラのCanvasを表示
	 * @param info 新キャラのCharaInfo
	 */ 
	public void ShowNewChara(CharaInfo info, ResultBonus.ResultBonusIndex index) {
		// Index and info are kept for CompleteLoadingCanvas, which fills the new-character canvas
		// from newChara.
		currentOpenIndex = index;
		newChara = info;

		isMoving = true;
		iTween.MoveTo(titleObject, iTween.Hash("x", -750.0f,
			                                     "time", Constants.ANIMATION_TIME,
			                                     "isLocal", true));

		CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
		if(script != null) {
			// The page switches only once the current canvas reports that its slide-out finished.
			script.CallbackFinishSlideout(CompleteSlideOutHandler);
			script.Hide();
		}
	}

	/**
	 * @fn CompleteSlideOutHandler
	 * @brief スライドアウト終了のコールバック
	 */
	public void CompleteSlideOutHandler() {
		isMoving = false;
		// Sets the page directly instead of incrementing, then replaces the canvas.
		currentPage = ResultPageNum.NEW_CHARACTER;
		LoadCanvas();
	}

	/**
	 * @fn OnClickNextButton
	 * @brief Nextボタンのリスナー
	 */ 
	public void OnClickNextButton() {
		// Ignores taps while anything slides or no canvas exists; while the canvas animates, the
		// first tap only cancels the animation and a second tap advances.
		if(IsMovingForCanvas())	{
			return;
		}
		if(IsAnimatingForCurrentCanvas()) {
			StopAnimationForCurrentCanvas();
			return;
		}
		SoundManager.PlaySE(SeNum.UI_TAP);
		// Example: on CHARACTER_EXPERIENCE (1) the page becomes BONUS (2), and IsEndOfPage tests
		// page 1. If neither bonus nor friend is shown it returns true, the slide-out is skipped,
		// and NextCanvas ends the sequence from its BONUS branch.
		currentPage++;
		CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
		if(!IsEndOfPage() && script != null) {
			script.CallbackFinishSlideout(CallbackSlideOut);
			isMoving = true;
			script.SlideOut();
		} else{
			// Leaving BATTLE makes currentPage 5, which has no canvas entry. Clamping it back
			// sends NextCanvas into the BATTLE branch, which leaves the scene.
			if(currentPage > ResultPageNum.BATTLE)
			{
				currentPage = ResultPageNum.BATTLE;
			}
			NextCanvas();
		}
	}

	/**
	 * @fn OnClickCancelButton
	 * @brief Cancelボタンのリスナー
	 */ 
	public void OnClickCancelButton() {
		SoundManager.PlaySE(SeNum.UI_TAP);
		// During the STAGE_2 tutorial, this switches to HOME and clears the tutorial, and the
		// dialogs shown afterward load Navigation. Otherwise it fades straight to Navigation.
		if(DataManager.TutorialNum == Constants.TutorialNum.STAGE_2) {
			DataManager.BattleType = Constants.BattleNum.HOME;
			DataManager.TutorialNum = Constants.TutorialNum.NONE;
			ShowTutorialDialog();
		}else{
			CameraFade.StartAlphaFade(Color.black, false, Constants.SCENE_FADE_TIME, 0f, () => {
				ComUtil.SceneLoad( "Navigation" );
			});
		}
	}


	/**
	 * @fn OnClickRequestFriendButton
	 * @brief 選手へフレンド申請する
	 */ 
	public void OnClickRequestFriendButton() {
		SoundManager.PlaySE(SeNum.UI_TAP);
		int userId = DataManager.user_id;
		// The request targets the helper user from the battle just finished.
		int friendUserId = DataManager.Helper_User.id.Value;		
		Procedures proc = new Procedures(this, true);
		proc.DorrotoGiftFriendRequestSubmitRequest( (Message m) => {

			// When the message brings its own dialog, nothing more happens here and the scene is
			// not changed.
			if(m.IsShowDialog) {
				return;
			}

			string str = string.Empty;
			// Statuses 1 to 4 pick specific texts; any other value uses the default text.
			switch(DataManager.FriendRequestSubmitResponse.result.status.Value)
			{
				case 1:
					str = "相手の申請を承認しました。";
					break;
				case 2:
					str = "既に申請中です。";
					break;
				case 3:
					str = "再申請しました。";
					break;
				case 4:
					str = "再申請を行いました。";
					break;
				default:
					str = "フレンド申請しました。";
					break;
			}
			ModalCommon.ShowSimple("フレンド申請", str, new ModalCommonOptions() {
				closeButtonDelegate = () => {
					if(DataManager.TutorialNum == Constants.TutorialNum.STAGE_2) {
						DataManager.IsTutorial = false;
						DataManager.BattleType = Constants.BattleNum.HOME;
						DataManager.TutorialNum = Constants.TutorialNum.NONE;
						ShowTutorialDialog();
					}else{
						CameraFade.StartAlphaFade(Color.black, false, Constants.SCENE_FADE_TIME, 0f, () => {
							ComUtil.SceneLoad( "Navigation" );
						});
					}
				}
			});
		}, userId, friendUserId, "フレンド上限");
	}

	/**
	 * @fn OnClickBackButton
	 * @brief 戻るボタンのリスナー
	 */ 
	public void OnClickBackButton() {
		SoundManager.PlaySE(SeNum.UI_TAP);
		// The title may have been deactivated by ChangeButton for the new-character page, so it is
		// reactivated before sliding back to x = 0.
		titleObject.SetActive(true);
		iTween.MoveTo(titleObject, iTween.Hash("x", 0f,
			                                     "time", Constants.ANIMATION_TIME,
			                                     "isLocal", true));
		
		CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
		if(script != null) {
			// Once the new-character canvas has slid out, CompleteSlideInTitleObjectHandler
			// restores the bonus page.
			script.CallbackFinishSlideout(CompleteSlideInTitleObjectHandler);
			script.Hide();
		}
	}

	/// <summary>
	/// Runs from the canvas slide-out callback, not from the title tween. It resets the page to
	/// BONUS, restores its buttons and reloads the bonus canvas.
	/// </summary>
	void CompleteSlideInTitleObjectHandler() {
		currentPage = ResultPageNum.BONUS;
		ChangeButton();
		LoadCanvas();
	}

	/**
	 * @fn NextCanvas
	 * @brief 次のCanvasを読み込み
	 */ 
	void NextCanvas() {
		GFTLog.D("NextCanvas currentPage:" + currentPage, true);

		// Called after currentPage was advanced. NEW_CHARACTER and pages not listed fall through
		// without loading anything.
		switch(currentPage) {
			case ResultPageNum.NEW_CHARACTER:
				break;
			case ResultPageNum.CHARACTER_EXPERIENCE:
				LoadCanvas();
				break;
			case ResultPageNum.BONUS:
			case ResultPageNum.FRIEND:

				if(IsEndOfPage()) {
					GFTLog.D("NextCanvas EndPage:", true);
					// Ending branches, checked in order. STAGE_2 finishes the tutorial and shows
					// its dialogs. A TutorialNum at its default value is set to STAGE_2 before
					// going to Navigation. A multi-player battle shows its result modal first.
					// Anything else fades straight out.
					if(DataManager.TutorialNum == Constants.TutorialNum.STAGE_2) {
						DataManager.IsTutorial = false;
						DataManager.BattleType = Constants.BattleNum.HOME;
						DataManager.TutorialNum = Constants.TutorialNum.NONE;
						ShowTutorialDialog();
					}else if(DataManager.TutorialNum == default(Constants.TutorialNum)) {
						DataManager.BattleType = Constants.BattleNum.HOME;
						DataManager.TutorialNum = Constants.TutorialNum.STAGE_2;
						CameraFade.StartAlphaFade(Color.black, false, Constants.SCENE_FADE_TIME, 0f, () => {
							ComUtil.SceneLoad( "Navigation" );
						});
					}else if(DataManager.BattleType == Constants.BattleNum.MULTI) {
						System.Action onCloseTutorialMultiPlay = () => {
							CameraFade.StartAlphaFade(Color.black, false, Constants.SCENE_FADE_TIME, 0f, () => {
								ComUtil.SceneLoad( "Navigation" );
							});
						};

						ModalBase script = null;
						script = ModalTutorialMultiPlayResult.Show(new ModalBaseOptions() { 
							useAutoClose = false,
							positiveButtonDelegate = onCloseTutorialMultiPlay
						});
						// If the modal cannot be shown, the scene change runs at once instead of
						// waiting for its button.
						if(script == null) {
							onCloseTutorialMultiPlay();
						}
					}else{
						CameraFade.StartAlphaFade(Color.black, false, Constants.SCENE_FADE_TIME, 0f, () => {
							ComUtil.SceneLoad( "Navigation" );
						});
					}
				}else{
					// Skips an empty bonus page. Example: leaving CHARACTER_EXPERIENCE with bonus
					// hidden but friend shown gives BONUS, IsEndOfPage is false, and the page
					// moves on to FRIEND, whose canvas is loaded.
					if(currentPage == ResultPageNum.BONUS && !shouldShowCanvasBonus)
					{
						currentPage++;
					}

					LoadCanvas();
				}
				break;
			case ResultPageNum.BATTLE:
				// Clears the target encounter that onTappedButtonBattleBPConfirm would set, before
				// leaving the result flow.
				DataManager.Target_Encounter_id = -1;
				if(DataManager.BattleType == Constants.BattleNum.MULTI) {
					System.Action onCloseTutorialMultiPlay = () => {
						CameraFade.StartAlphaFade(Color.black, false, Constants.SCENE_FADE_TIME, 0f, () => {
							ComUtil.SceneLoad( "Navigation" );
						});
					};

					ModalBase script = null;
					script = ModalTutorialMultiPlayResult.Show(new ModalBaseOptions() { 
						useAutoClose = false,
						positiveButtonDelegate = onCloseTutorialMultiPlay
					});
					if(script == null) {
						onCloseTutorialMultiPlay();
					}
				}else{
					CameraFade.StartAlphaFade(Color.black, false, Constants.SCENE_FADE_TIME, 0f, () => {
						ComUtil.SceneLoad( "Navigation" );
					});
				}
				break;
			default:
				break;
		}
	}

	void LoadCanvas() {
		// Destroy takes effect at the end of the frame, but nulling the field at once makes
		// IsMovingForCanvas block Next until the new instance is assigned.
		Destroy(currentCanvas);
		currentCanvas = null;
		StartCoroutine(LoadCanvasInstance());
	}


	IEnumerator LoadCanvasInstance() {	
		// currentPage must be a key of canvasDictionary, which is why OnClickNextButton clamps
		// values past BATTLE. isDone is polled once per frame.
		ResourceRequest resReq = Resources.LoadAsync(Constants.RECOURCE_PREFABS_CANVAS_PATH + canvasDictionary[currentPage]);
		while(!resReq.isDone) {
			yield return 0;
		}

		GameObject prefab = resReq.asset as GameObject;
		currentCanvas = Instantiate(prefab) as GameObject;
		// currentCanvas is assigned before CompleteLoadingCanvas, which reads it.
		CompleteLoadingCanvas();
	}

	void CompleteLoadingCanvas() {
		// Both skip flags are computed here, so they are known before any Next tap asks
		// IsEndOfPage. This page and BATTLE start their animation later, in
		// CompleteSlideInHandler.
		if(currentPage == ResultPageNum.PLAYER_EXPERIENCE) {
			windowTitle.text = "クリア報酬";
			if(DataManager.QuestCompleteResponse != null) {
				// The bonus page is hidden only when all three bonus lists are empty. With no
				// response, the flag stays true.
				if(DataManager.QuestCompleteResponse.result.drop_bonus.Count == 0 &&
					DataManager.QuestCompleteResponse.result.limit_bonus.Count == 0 &&
					DataManager.QuestCompleteResponse.result.clear_bonus.Count == 0) {
					shouldShowCanvasBonus = false;
				}
			}else{
				// do nothing
			}

			if(DataManager.QuestPlayResponse != null && DataManager.QuestPlayResponse.result != null) {
				DorrotoGiftQuestPlayResultData data = DataManager.QuestPlayResponse.result;
				// The friend page is hidden when the helper is already a friend or is the player.
				if((data.helper_is_friend.HasValue && data.helper_is_friend.Value) ||
					(data.helper_user_id.HasValue && data.helper_user_id.Value == DataManager.user_id)) {
					shouldShowCanvasFriend = false;
				}
			}else{
				// do nothing
			}
		}else if(currentPage == ResultPageNum.BATTLE) {
			windowTitle.text = "バトル結果";
		}else if(currentPage == ResultPageNum.NEW_CHARACTER) {
			CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
			if(script != null) {
				if(newChara.ExistCharaData) {
					((NewCharaDetail)script).InitPawnData(newChara, true);
				}
				script.StartAnimation();
			}
		}else {
			// Later pages animate at once, since the title is already in place.
			CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
			if(script != null) {	
				script.StartAnimation();
			}
		}
	}

	bool IsEndOfPage() {
		// Runs after currentPage was advanced, so prevPage is the page being left. Leaving BATTLE
		// gives prevPage > FRIEND; leaving CHARACTER_EXPERIENCE ends only if both optional pages
		// are hidden; leaving BONUS ends when the friend page is hidden. Leaving FRIEND is not an
		// end; the next page, BATTLE, exits through NextCanvas.
		ResultPageNum prevPage = currentPage - 1;
		if(prevPage > ResultPageNum.FRIEND) {
			return true;
		}

		if(prevPage == ResultPageNum.CHARACTER_EXPERIENCE && !shouldShowCanvasBonus && !shouldShowCanvasFriend) {
			return true;
		}

		if(prevPage == ResultPageNum.BONUS && !shouldShowCanvasFriend) {
			return true;
		}

		return false;
	}

	bool IsMovingForCanvas() {
		// A missing canvas counts as moving, so Next waits for the coroutine to finish.
		if(isMoving || currentCanvas == null) {
			return true;
		}

		CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
		if(script != null) {
			return script.IsMoving;
		}

		return false;
	}

	bool IsAnimatingForCurrentCanvas() {
		// OnClickNextButton calls this only after IsMovingForCanvas has confirmed that
		// currentCanvas is not null.
		CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
		if(script != null) {
			return script.IsAnimating;
		}
	
		return false;
	}

	void StopAnimationForCurrentCanvas() {
		CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
		// Reached only after IsAnimatingForCurrentCanvas returned true, which requires the script
		// to exist.
		script.CancelAnimation();
	}

	void ShowTutorialDialog()
	{
		ModalTutorial tutorial = null;
		// Chains two tutorial modals. Closing the first opens the second after its close
		// transition, and closing the second fades to Navigation. The null checks mean a Show call
		// that returns null ends the chain without a scene load.
		tutorial = ModalTutorial.ShowBattle2_13(new ModalTutorialOptions() { 
			useAutoClose = false,
			positiveButtonDelegate = () => {
				if(tutorial != null)
				{
					tutorial.CloseTransition(()=>{
						ModalTutorial lastTutorial = null;
						lastTutorial = ModalTutorial.ShowBattle2_14(new ModalTutorialOptions() { 
							useAutoClose = false,
							positiveButtonDelegate = () => {
							
								if(lastTutorial != null)
								{
									lastTutorial.CloseTransition(()=>{
										CameraFade.StartAlphaFade(Color.black, false, Constants.SCENE_FADE_TIME, 0f, () => {
											ComUtil.SceneLoad( "Navigation" );
										});
									});
								}
							}
						});
					});
				};
			}
		});
	}
}
