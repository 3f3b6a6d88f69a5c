/*
 * Runs the gacha result screen after a draw: it sends the post-draw request, plays the draw
 * animation, loads a result canvas prefab and then reveals the drawn characters. Single draws fill
 * one character-detail canvas. Bundle draws reveal characters one at a time through a callback
 * chain in OnCompleteOpenChara. A revealed character with its NEW marker shown and rarity 4 or
 * more swaps in the new-character canvas, and going back reloads the bundle canvas and resumes at
 * gachaIndex. currentPage, currentCanvas, gachaIndex and isAnimating are shared by all these
 * steps. Init's coroutine must have set currentCanvas before the end-of-animation handlers read
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using StansAssets.Animation;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

/*
	使い方
	・Canvasを閉じるときはSlideout()メソッドを使用してください
*/
public class GachaResultNavigation : CanvasBase {
	// 各ガチャ結果Canvasの
	private Dictionary<ResultPageNum, string> canvasDictionary = new Dictionary<ResultPageNum, string>() {
		{ResultPageNum.RARE_CHARACTER, "CanvasResultNewCharacter"},
		{ResultPageNum.RESULT_SINGLE, "CanvasResultGacha"},
		{ResultPageNum.RESULT_BUNDLE, "CanvasResultGacha"}
	};

	// 今表示しているCanvasの列挙ナンバー
	private ResultPageNum currentPage;

	// 今表示しているCanvasのオブジェクト
	private GameObject currentCanvas;

	/// <summary>
	/// Character for the rare-character page, set by ShowNewChara; CompleteLoadingCanvas fills the
	/// detail canvas with it only when ExistCharaData is true.
	/// </summary>
	private CharaInfo newChara = new CharaInfo();

	/// <summary>
	/// Values index groupButton, so the inspector array must list the back-left, back-center and
	/// again buttons in this order.
	/// </summary>
	private enum GroupButtonKind {
		BACK_LEFT = 0,
		BACK_CENTER,
		AGAIN,
		MAX
	}

	// ボタングループ
	[SerializeField]
	private GameObject[] groupButton;

	// 多重呼び出し防止
	private bool isAnimating;
	/// <summary>
	/// Set by AgainInit; while true, base.Slidein is skipped because the screen is already showing.
	/// Init clears it.
	/// </summary>
	private bool isAgain;

	/// <summary>
	/// True from sending the post-draw request until its success callback; EndGachaAnimation reads
	/// it to decide whether to show the loading indicator.
	/// </summary>
	private bool isConnect;
	/// <summary>
	/// Set when coming back from the shop and consumed by SetUpGachaResult, which then shows every
	/// bundle result as already opened.
	/// </summary>
	private bool isAlreadyOpenPawn;

	/// <summary>
	/// Position in GachaPlay10Response.GachaResultList of the character being revealed; it survives
	/// the canvas swap so the reveal can resume there.
	/// </summary>
	private int gachaIndex;

	protected override void Awake()
	{
		base.Awake();

		isAnimating = false;
		isConnect = false;

		// Subscribes the click streams once and starts all three buttons non-interactable until a
		// reveal finishes.
		initButton();
	}

	protected override void Start()
	{
		// 親クラスのstart関数を呼び出す必要がなければcommentなどにしておく
		base.Start();

		
	}

	protected override void Update()
	{
		// 親クラスのupdate関数を呼び出す必要がなければcommentなどにしておく
		base.Update();
	}

	public override void Init()
	{
		base.Init();

		isAnimating = false;
		isAgain = false;

		// Crystal single, gift and gold single draws use the single page; every other gacha type
		// uses the bundle page.
		if (DataManager.GachaType == Constants.GachaTypeNum.CRYSTAL_SINGLE
			|| DataManager.GachaType == Constants.GachaTypeNum.GIFT
			|| DataManager.GachaType == Constants.GachaTypeNum.GOLD_SINGLE) {
			this.currentPage = ResultPageNum.RESULT_SINGLE;
		} else {
			this.currentPage = ResultPageNum.RESULT_BUNDLE;
		}

		// Loads the canvas asynchronously, so currentCanvas stays null until the coroutine
		// finishes.
		SetUpCanvas();
	}

	public override void Slidein()
	{
		// Returning from the shop skips both the request and the animation: the results are shown
		// as already opened and the buttons are enabled at once.
		if (DataManager.IsGoShop) {
			isAlreadyOpenPawn = true;
			DataManager.IsGoShop = false;

			if (!isAgain) {
				base.Slidein();
			}

			SetActiveButton();

			return;
		}

		isAnimating = true;

		// On success this stops the loading indicator, refreshes the selected gacha from the
		// active list by its type and updates player status; on error it returns before any of
		// that.
		new GachaPlayAfterProcedures(null)
		.Add(false)
		.Start(delegate(List<Message> messageList, bool IsError) {
			if (IsError) {
				return;
			}
			isConnect = false;
			NowLoading.StopNowLoading(Constants.ACTIVITY_INDICATOR_FADE_TIME);
			DataManager.Select_Gacha = DataManager.GachaFindActiveResponse.GachaData(DataManager.Select_Gacha.type);
			navigationScript.UpdatePlayerStatus();
		});
		
		// EndGachaAnimation checks this flag to see whether the response is still pending.
		isConnect = true;

		// ガチャ演出
		string path = Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasGachaAnim";
		var resource = Resources.Load<GameObject>(path);
		var gachaanimObj = GameObject.Instantiate(resource) as GameObject;
		var script = gachaanimObj.GetComponent<GachaAnim>();
		// EndGachaAnimation runs when the draw animation ends.
		script.Play(EndGachaAnimation);
	}

	public override void Slideout()
	{
		base.Slideout();

		// The result canvas is destroyed and currentCanvas is nulled, so Init has to run again
		// before this screen is reused.
		currentCanvas.SetActive(false);
		Destroy(currentCanvas);
		currentCanvas = null;
		
		GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	private void StartSingleCrystalGachaAnimation()
	{
		EndSingleGachaAnimation();
	}

	private void StartSingleGiftGachaAnimation()
	{
		EndSingleGachaAnimation();
	}

	private void StartSingleGoldGachaAnimation()
	{
		EndSingleGachaAnimation();
	}

	private void StartBundleCrystalGachaAnimation()
	{
		EndBundleGachaAnimation();
	}

	private void StartBundleGoldGachaAnimation()
	{
		EndBundleGachaAnimation();
	}

	public void EndGachaAnimation()
	{
		if (DataManager.GachaType == Constants.GachaTypeNum.CRYSTAL_SINGLE
			|| DataManager.GachaType == Constants.GachaTypeNum.GIFT
			|| DataManager.GachaType == Constants.GachaTypeNum.GOLD_SINGLE){

			// If the post-draw response has not arrived, show the loading indicator; the request
			// callback stops it.
			if (isConnect) {
				NowLoading.StartNowLoading(Constants.ACTIVITY_INDICATOR_FADE_TIME);
			}

			EndSingleGachaAnimation();
		} else {
			EndBundleGachaAnimation();
		}
	}

	private void EndSingleGachaAnimation()
	{
		isAnimating = false;

		SetActiveButton();

		// Gift draws also show a bonus modal naming the coupon from the single-draw response.
		if (DataManager.GachaType == Constants.GachaTypeNum.GIFT) {
			ModalCommon modal = null;
			modal = ModalCommon.ShowGetBonus(DataManager.GachaPlay1Response.CouponName, new ModalCommonOptions() {
				closeButtonDelegate = () => {
					modal.CloseTransition(() => {
					});
				}
			});
		}

		// Maps rarity to a sound effect; a rarity outside 1–6 has no entry and the lookup throws.
		var seDictionary = new Dictionary<int, SeNum>() {
			{1, SeNum.GET_CHARACTER_1_OR_2},
			{2, SeNum.GET_CHARACTER_1_OR_2},
			{3, SeNum.GET_CHARACTER_3},
			{4, SeNum.GET_CHARACTER_4},
			{5, SeNum.GET_CHARACTER_5},
			{6, SeNum.GET_CHARACTER_5},
		};
		// A single draw plays the sound for the first result entry, and a null rarity counts as 1.
		var dGachaPlay = DataManager.GachaPlay1Response.GachaResultList.First();
		var rarity = dGachaPlay.pawn_data.data.rarity ?? 1;
		SoundManager.PlaySE(seDictionary[rarity]);

		if (!isAgain) {
			base.Slidein();
		}
	}

	private void EndBundleGachaAnimation()
	{
		if (!isAgain) {
			base.Slidein();
		}

		// The bundle reveal starts at the first character, and each reveal's completion goes to
		// OnCompleteOpenChara.
		gachaIndex = 0;
		CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
		if (script != null) {
			(script as ResultGacha).StartOpenChara((ResultGacha.ResultGachaIndex)gachaIndex, delegate(){
				OnCompleteOpenChara();
			});
		}
	}

	private void ContinueBundleGachaAnimation()
	{
		// Runs after the bundle canvas is reloaded from the rare page: the characters before
		// gachaIndex are shown as opened and the reveal resumes from gachaIndex.
		base.Slidein();
		// 途中で切られたガチャ結果を表示
		CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
		if (script != null) {
			(script as ResultGacha).AlreadyOpenChara(gachaIndex);
			// For example, with GotCharaCount 10, if the tenth character was the rare one then
			// gachaIndex is 10, so no reveal starts and the buttons are enabled.
			if ((script as ResultGacha).GotCharaCount > gachaIndex) {
				(script as ResultGacha).StartOpenChara((ResultGacha.ResultGachaIndex)gachaIndex, delegate(){
					OnCompleteOpenChara();
				});
			} else {
				// ボタンを表示する
				isAnimating = false;
				SetActiveButton();
			}
		}
	}

	// ガチャ結果開けたときNEWがついているかの確認
	private void OnCompleteOpenChara()
	{
		CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
		if (script != null) {
			// A character counts as a new rare one when its NEW marker is active and its rarity is
			// at least 4. The index is advanced before the swap, so the resume continues with the
			// next character. For example, if index 3 is rare, gachaIndex becomes 4 and the
			// resumed reveal starts at 4.
			GameObject newImage = (script as ResultGacha).GetObjectFromIndex((ResultGacha.ResultGachaIndex)gachaIndex).FindDeep("ImageNew");
			var data = DataManager.GachaPlay10Response.GachaResultList[gachaIndex];
			if (newImage.activeInHierarchy
				&& data.pawn_data.data.rarity != null && data.pawn_data.data.rarity >= 4) {
				ShowNewChara(new CharaInfo (data.pawn_data.id));
				gachaIndex++;
			} else {
				gachaIndex++;
				// Each reveal's callback calls this method again, so the chain goes on until
				// gachaIndex reaches GotCharaCount.
				if ((script as ResultGacha).GotCharaCount > gachaIndex) {
					(script as ResultGacha).StartOpenChara((ResultGacha.ResultGachaIndex)gachaIndex, delegate(){
						OnCompleteOpenChara();
					});
				} else {
					// ボタンを表示する
					isAnimating = false;
					SetActiveButton();
				}
			}
		}
	}

	/*
		「もう一度引く」ボタンを押した場合
	*/
	public void AgainInit()
	{
		// The buttons stay disabled until the new reveal finishes.
		isAgain = true;
		SetActiveButton(false);

		// Refills the existing currentCanvas with the new results before Slidein plays the draw
		// again.
		SetUpGachaResult();

		Slidein();
	}

	private void initButton()
	{
		// ThrottleFirst passes the first click and drops further clicks for BUTTON_DISABLE_TIME
		// milliseconds.
		var backLeftButton = groupButton[(int)GroupButtonKind.BACK_LEFT].GetComponent<Button>();
		backLeftButton.OnClickAsObservable()
		.ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME))
		.Subscribe(_ => OnClickBackButton());

		var backCenterButton = groupButton[(int)GroupButtonKind.BACK_CENTER].GetComponent<Button>();
		backCenterButton.OnClickAsObservable()
		.ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME))
		.Subscribe(_ => OnClickBackButton());

		var againButton = groupButton[(int)GroupButtonKind.AGAIN].GetComponent<Button>();
		againButton.OnClickAsObservable()
		.ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME))
		.Subscribe(_ => OnClickAgainButton());

		backLeftButton.ButtonInteractableWithTextAndArrow(false);
		backCenterButton.ButtonInteractableWithTextAndArrow(false);
		againButton.ButtonInteractableWithText(false);
	}

	private void SetActiveButton(bool isActive = true)
	{
		groupButton[(int)GroupButtonKind.BACK_LEFT].GetComponent<Button>().ButtonInteractableWithTextAndArrow(isActive);
		groupButton[(int)GroupButtonKind.BACK_CENTER].GetComponent<Button>().ButtonInteractableWithTextAndArrow(isActive);
		groupButton[(int)GroupButtonKind.AGAIN].GetComponent<Button>().ButtonInteractableWithText(isActive);
	}

	// リザルト表示に対応する、切り替えボタンを消す
	private void ChangeButton()
	{
		// The rare page shows only the center back button; the result pages show the left back and
		// again buttons and hide the center one.
		if (currentPage == ResultPageNum.RARE_CHARACTER) {
			for (int i = 0; i < groupButton.Length; i++) {
				GameObject obj = groupButton[i];
				if (i == (int)GroupButtonKind.BACK_CENTER) {
					obj.SetActive(true);
				} else {
					obj.SetActive(false);
				}
			}
		} else {
			for (int i = 0; i < groupButton.Length; i++) {
				GameObject obj = groupButton[i];
				if (i != (int)GroupButtonKind.BACK_CENTER) {
					obj.SetActive(true);
				} else {
					obj.SetActive(false);
				}
			}
		}
	}

	private void OnClickBackButton()
	{
		SoundManager.PlaySE(SeNum.UI_TAP);
		// On the rare page, back returns to the bundle results instead of leaving, and it is
		// ignored while that canvas is animating.
		if (currentPage == ResultPageNum.RARE_CHARACTER) {
			// CanvasResultNewCharacterであれば、CanvasResultGachaに移行する
			if (IsAnimatingForCurrentCanvas()) return;

			titleObject.SetActive(true);
			iTween.MoveTo(titleObject, iTween.Hash("x", (float)0, "time", Constants.ANIMATION_TIME, "isLocal", true));

			CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
			if (script != null) {
				// When the hide finishes, CompleteSlideInTitleObjectHandler reloads the bundle
				// canvas.
				script.CallbackFinishSlideout(CompleteSlideInTitleObjectHandler);
				script.Hide();
			}
		} else {
			// From a result page, back leaves the gacha results through the navigation script.
			currentCanvas.SetActive(false);
			navigationScript.OnTappedGachaBackButton();
		}
	}

	private void OnClickAgainButton()
	{
		SoundManager.PlaySE(SeNum.UI_TAP);
		ModalCommon modal = null;

		// cntSinglePayment is 10 for bundle types and 1 otherwise; the confirm modal gets it with
		// the cost and the amount held of the matching resource.
		string currentBonus = navigationScript.currentGachaBonus();
		int paymentValue = navigationScript.PaymentValue();
		int cntSinglePayment = 1;
		string resourceKey = string.Empty;

		if (DataManager.GachaType == Constants.GachaTypeNum.CRYSTAL_BUNDLE
			|| DataManager.GachaType == Constants.GachaTypeNum.CRYSTAL_SINGLE) {

			cntSinglePayment = DataManager.GachaType == Constants.GachaTypeNum.CRYSTAL_BUNDLE ? 10 : cntSinglePayment;
			resourceKey = "crystal";

			modal = ModalCommon.ShowConfirmCrystalGacha(currentBonus, paymentValue,
				cntSinglePayment, navigationScript.PossessionValue(resourceKey),
				new ModalCommonOptions() {
					negativeButtonDelegate = () => {
						modal.CloseTransition(() => {
						});
					},
					positiveButtonDelegate = () => {
						navigationScript.OnTappedModalPositiveButton();
					}
				}
			);
		} else if (DataManager.GachaType == Constants.GachaTypeNum.GIFT) {
			// A gift draw with no coupon stock shows a notice instead of a confirm modal.
			if (!DataManager.GachaPlay1Response.IsCouponStock) {
				ModalCommon.ShowUnderCouponStockForGiftGacha();
				return;
			}

			resourceKey = "gold";

			modal = ModalCommon.ShowConfirmGiftGachaWithGold(currentBonus, paymentValue,
				cntSinglePayment, navigationScript.PossessionValue(resourceKey),
				new ModalCommonOptions() {
					negativeButtonDelegate = () => {
						modal.CloseTransition(() => {
						});
					},
					positiveButtonDelegate = () => {
						navigationScript.OnTappedModalPositiveButton();
					}
				}
			);
		} else if (DataManager.GachaType == Constants.GachaTypeNum.GOLD_BUNDLE
			|| DataManager.GachaType == Constants.GachaTypeNum.GOLD_SINGLE) {

			cntSinglePayment = DataManager.GachaType == Constants.GachaTypeNum.GOLD_BUNDLE ? 10 : cntSinglePayment;
			resourceKey = "gold";

			modal = ModalCommon.ShowConfirmGoldGacha(currentBonus, paymentValue,
				cntSinglePayment, navigationScript.PossessionValue(resourceKey),
				new ModalCommonOptions() {
					negativeButtonDelegate = () => {
						modal.CloseTransition(() => {
						});
					},
					positiveButtonDelegate = () => {
						navigationScript.OnTappedModalPositiveButton();
					}
				}
			);
		}
	}

	private void SetUpCanvas()
	{
		// The bundle page loads CanvasResultGacha; any other page loads CanvasResultNewCharacter,
		// which SetUpGachaResult treats as a NewCharaDetail.
		string canvasName = "CanvasResultNewCharacter";
		if (currentPage == ResultPageNum.RESULT_BUNDLE) {
			canvasName = "CanvasResultGacha";
		}
		StartCoroutine(LoadCanvasInstance(canvasName));
	}

	private IEnumerator LoadCanvasInstance(String canvasName)
	{
		ResourceRequest resReq = Resources.LoadAsync<GameObject>(Constants.RECOURCE_PREFABS_CANVAS_PATH + canvasName);
		while (!resReq.isDone) {
			yield return 0;
		}

		GameObject prefab = resReq.asset as GameObject;
		currentCanvas = Instantiate(prefab) as GameObject;
		// The title is hidden for single results.
		if (currentPage == ResultPageNum.RESULT_SINGLE){
			titleObject.SetActive(false);
		} else {
			titleObject.SetActive(true);
		}

		ChangeButton();

		SetUpGachaResult();
	}

	private void SetUpGachaResult()
	{
		CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
		if (script != null) {
			if (currentPage == ResultPageNum.RESULT_SINGLE) {
				// Single results fill the detail canvas from the single-draw response, with its
				// skill level and new flag.
				var pawnData = DataManager.GachaPlay1Response.GachaResultData;
				(script as NewCharaDetail).InitPawnData(new CharaInfo(pawnData.pawn_data, pawnData.level_skill.Value),
					pawnData.is_new.Value);
			} else {
				(script as ResultGacha).InitPawnList(DataManager.GachaPlay10Response.GachaResultList);

				// Either flag means the player came back from the shop: isAlreadyOpenPawn is
				// cleared and every result is shown as opened.
				if (DataManager.IsGoShop || isAlreadyOpenPawn) {
					isAlreadyOpenPawn = false;
					(script as ResultGacha).AlreadyOpenChara(DataManager.GachaPlay10Response.GachaResultList.Count);
				}
			}
		}
	}

	private bool IsAnimatingForCurrentCanvas()
	{
		// Uses the canvas's own animation state when it has a CanvasResultBase, and falls back to
		// this class's flag otherwise.
		CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
		if (script != null) {
			return script.IsAnimating;
		}

		return isAnimating;
	}

	public void ShowNewChara(CharaInfo info)
	{
		newChara = info;
		isAnimating = true;

		// Moves the title out and hides the bundle canvas; when the hide completes,
		// CompleteSlideOutHandler switches to the rare page.
		iTween.MoveTo(titleObject, iTween.Hash("x", (float)-750, "time", Constants.ANIMATION_TIME, "isLocal", true));
		CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
		if (script != null) {
			script.CallbackFinishSlideout(CompleteSlideOutHandler);
			script.Hide();
		}
	}

	public void CompleteSlideOutHandler()
	{
		isAnimating = false;
		currentPage = ResultPageNum.RARE_CHARACTER;
		LoadCanvas();
	}

	private void LoadCanvas()
	{
		// currentCanvas is null until the load coroutine instantiates the next canvas.
		Destroy(currentCanvas);
		currentCanvas = null;

		StartCoroutine(LoadCanvasInstance());
	}

	private IEnumerator LoadCanvasInstance()
	{
		// Picks the prefab through canvasDictionary, keyed by currentPage.
		ResourceRequest resReq = Resources.LoadAsync<GameObject>(Constants.RECOURCE_PREFABS_CANVAS_PATH + canvasDictionary[currentPage]);
		while (!resReq.isDone) {
			yield return 0;
		}

		GameObject prefab = resReq.asset as GameObject;
		currentCanvas = Instantiate(prefab) as GameObject;

		// Buttons are enabled on the rare page but stay disabled on the bundle page until the
		// resumed reveal completes.
		SetActiveButton(currentPage != ResultPageNum.RESULT_BUNDLE);
		ChangeButton();

		CompleteLoadingCanvas();
	}

	private enum ResultPageNum {
		RARE_CHARACTER = -1,
		RESULT_SINGLE = 0,
		RESULT_BUNDLE = 1,
	}

	private void CompleteLoadingCanvas()
	{
		if (currentPage == ResultPageNum.RARE_CHARACTER) {
			CanvasResultBase script = currentCanvas.GetComponent<CanvasResultBase>();
			if (script != null) {
				// The detail canvas is filled only when newChara holds data, and its animation
				// starts either way.
				if (newChara.ExistCharaData) {
					(script as NewCharaDetail).InitPawnData(newChara, true);
				}
				script.StartAnimation();
			}
		} else if (currentPage == ResultPageNum.RESULT_BUNDLE) {
			// The bundle page is refilled from the bundle response before the reveal resumes at
			// gachaIndex.
			SetUpGachaResult();
			ContinueBundleGachaAnimation();

		} else {

		}
	}

	// タイトルのアニメーションが完了させる
	void CompleteSlideInTitleObjectHandler()
	{
		// After the title slides back in, the page switches to the bundle results and that canvas
		// is reloaded.
		isAnimating = false;
		currentPage = ResultPageNum.RESULT_BUNDLE;
		LoadCanvas();
	}

}
