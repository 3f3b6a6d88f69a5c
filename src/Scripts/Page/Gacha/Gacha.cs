/*
 * Runs the gacha screen, which has three draw tabs (crystal, gift and gold) built from the active
 * gacha list in DataManager. Awake and Init copy that list into one data slot per tab. Init then
 * enables only the tabs that have data and turns one on, and the toggle listener calls SetUpGacha
 * to fill the prices, banner, time limit and pickup character panel. The draw buttons open a
 * confirm dialog whose positive button either sends the player off to get more currency or records
 * the choice in DataManager and passes the gacha id to the navigation script.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.PuzzleGame;
using StansAssets.Animation;
using Attribute = Dorroto.PriveFenClient.PuzzleGame.Attribute;

/// <summary>
/// ガチャ画面
/// </summary>
public class Gacha : CanvasBase {
	/// <summary>
	/// RectTransform of the title window; ShowRateButton and HideRateButton change only its width.
	/// </summary>
	private RectTransform titleTransform;

	// 抽選中に変更更新する値
	[SerializeField] private Text oneButtonText;
	[SerializeField] private Text tenButtonText;
	[SerializeField] private Text payOneText;
	[SerializeField] private Text payTenText;
	[SerializeField] private Text payGiftText;
	[SerializeField] private Image oneButtonWindow;
	[SerializeField] private Image tenButtonWindow;
	[SerializeField] private Image giftButtonWindow;
	/// <summary>
	/// Root of the pickup character panel; InitUI resolves its children and the pickup tweens run
	/// on it.
	/// </summary>
	[SerializeField] private GameObject chara;

	// Toggle/Button共通
	private Dictionary<string, GachaToggleNum> gachaToggleDictonary = new Dictionary<string, GachaToggleNum>() {
		{ "ToggleLeft", GachaToggleNum.CRYSTAL },
		{ "ToggleCenter", GachaToggleNum.GIFT },
		{ "ToggleRight", GachaToggleNum.GOLD },
	};
	/// <summary>
	/// Maps button object names to button kinds. InitButton finds each button by its key, and
	/// OnTappedGachaButton maps the clicked button's name back through this table.
	/// </summary>
	private Dictionary<string, GachaButtonNum> gachaButtonDictonary = new Dictionary<string, GachaButtonNum>() {
		{ "ButtonLeft", GachaButtonNum.ONE },
		{ "ButtonCenter", GachaButtonNum.GIFT },
		{ "ButtonRight", GachaButtonNum.TEN },
	};
	/// <summary>
	/// Maps each server entry's type string to its tab. InitGachaData and ChangeCharaInfo index it
	/// directly, so a type other than these three throws KeyNotFoundException.
	/// </summary>
	private Dictionary<string, GachaToggleNum> gachaTypeDictionary = new Dictionary<string, GachaToggleNum>() {
		{ "premium", GachaToggleNum.CRYSTAL },
		{ "gift", GachaToggleNum.GIFT },
		{ "normal", GachaToggleNum.GOLD },
	};
	/// <summary>
	/// InitButton fills this in enum order, so index (int)GachaToggleNum selects that tab's toggle.
	/// gachaButtonArray follows GachaButtonNum order in the same way: ONE 0, GIFT 1, TEN 2.
	/// </summary>
	private List<GameObject> gachaToggleArray = new List<GameObject>();
	private List<GameObject> gachaButtonArray = new List<GameObject> ();
	private GameObject gachaRateButton;

	/// <summary>
	/// The tab whose content is on screen. Only onTappedGachaToggle sets it; ExecuteGacha,
	/// OnTappedGachaButton and the pickup cycle read it to choose the gacha data.
	/// </summary>
	private GachaToggleNum currentNum;
	private enum GachaToggleNum{
		CRYSTAL,
		GIFT,
		GOLD
	};

	private enum GachaButtonNum{
		ONE,
		GIFT,
		TEN
	};

	/// <summary>
	/// Static, so every instance shares it. InitToggleNum returns it as the preferred starting tab,
	/// before tab availability and DataManager.GachaType are applied.
	/// </summary>
	private static GachaToggleNum initToggleNum;

	// charaGameObject
	private Image rarityImage;
	private Image elementImage;
	private Text  pickUpCharaName;
	private Image pickUpCharaImage;

	private Text normalSkill;
	private Text leaderSkill;
	
	/// <summary>
	/// Maps each attribute to a sprite name under the common texture path. SetUpCharaInfo indexes
	/// it directly, so an attribute missing from this table throws.
	/// </summary>
	private Dictionary<Attribute, string> elementImageNameDictionary = new Dictionary<Attribute, string>() {
		{ Attribute.FIRE, "name_fire" },
		{ Attribute.WATER, "name_water" },
		{ Attribute.WIND, "name_wind" },
		{ Attribute.LIGHT, "name_light" },
		{ Attribute.DARK, "name_dark" },
	};

	// ガチャ用のバナー
	private Image bannerImage;
	#pragma warning disable 0414
	private Text timeLimit;

	private const float TITLEWINDOW_WIDTH_LONG = 568f; //確率表ボタンの有り、クリスタルガチャ
	private const float TITLEWINDOW_WIDTH_SHORT = 544f; //確率表ボタンの無し、ゴールド・でらキャンガチャ

	/// <summary>
	/// One slot per tab, set by InitGachaData. Null means no active gacha of that type, which
	/// ExistGachaData tests.
	/// </summary>
	private Gacha_Gacha_TableJson crystalGachaData;
	private Gacha_Gacha_TableJson giftGachaData;
	private Gacha_Gacha_TableJson goldGachaData;

	/// <summary>
	/// True while the pickup cycle runs, so that ChangeCharaInfo and Slideout know to stop the
	/// tween chain.
	/// </summary>
	private bool isAnimating = false;
	/// <summary>
	/// Index into both pickup_pawn and pickup_pawn_skill of the gacha being shown.
	/// </summary>
	private int currentPickUpIndex = 0;

	//-------------------
	// Initialize
	//-------------------

	protected override void Awake() {
		base.Awake();

		// Data is loaded before the UI lookups and the button wiring. InitButton must run before
		// Init, because Init indexes gachaToggleArray.
		isAnimating = false;
		InitGachaData();
		InitUI();
		InitButton();
	}

	protected override void Start() {
		base.Start();
	}

	protected override void OnDestroy() {
		base.OnDestroy();

		// Releases the downloaded pickup images of each gacha still held; a null slot or a null
		// list is skipped.
		if (crystalGachaData != null && crystalGachaData.pickup_pawn != null) {
			for(int i = 0; i < crystalGachaData.pickup_pawn.Count; i++) {
				DLImage.ReleaseImage(crystalGachaData.pickup_pawn[i].image.main.url);
			}
		}
		if (giftGachaData != null && giftGachaData.pickup_pawn != null) {
			for(int i = 0; i < giftGachaData.pickup_pawn.Count; i++) {
				DLImage.ReleaseImage(giftGachaData.pickup_pawn[i].image.main.url);
			}
		}
		if (goldGachaData != null && goldGachaData.pickup_pawn != null) {
			for(int i = 0; i < goldGachaData.pickup_pawn.Count; i++) {
				DLImage.ReleaseImage(goldGachaData.pickup_pawn[i].image.main.url);
			}
		}
	}

	protected override void Update() {
		base.Update();
	}

	/// <summary>
	/// Runs each time the screen is shown: it resets the pickup index, reloads the gacha slots,
	/// then enables the available tabs and selects one.
	/// </summary>
	public override void Init() {
		base.Init();

		// 初期化
		currentPickUpIndex = 0;

		// データ更新
		InitGachaData();

		// Starts from the static preferred tab. The loop runs in enum order, so a disabled
		// preferred tab moves to the next one and the move can cascade. For example, with CRYSTAL
		// preferred and both crystal and gift missing, CRYSTAL becomes GIFT and then GOLD; GOLD
		// never advances further.
		GachaToggleNum defaultNum = InitToggleNum();
		foreach(GachaToggleNum num in Enum.GetValues(typeof(GachaToggleNum))) {
			GameObject element = gachaToggleArray[(int)num];
			Toggle telement    = element.GetComponent<Toggle>();
			telement.enabled   = true;
			// Each toggle is re-enabled before the check, so a tab disabled by an earlier Init
			// comes back when its data returns. A disabled tab gets a half-transparent background.
			Color color        = GameObjectHelper.FindGameObject (element, "Background").GetComponent<Image> ().color;
			if (!ExistGachaData (num)) {
				// 無効化
				telement.enabled = false;
				telement.isOn    = false;
				color.a = 0.5f;
				if (defaultNum == num && defaultNum != GachaToggleNum.GOLD) {
					defaultNum += 1;
				}
			} else {
				color.a = 1.0f;
			}
			GameObjectHelper.FindGameObject (element, "Background").GetComponent<Image> ().color = color;
		}

		// The last drawn type, which ExecuteGacha records, overrides the computed default when its
		// tab is enabled, so returning from a draw reopens the same tab. Both bundle types map
		// back to their single-draw tab.
		if (DataManager.GachaType == Constants.GachaTypeNum.NONE || DataManager.GachaType == Constants.GachaTypeNum.CRYSTAL_BUNDLE) {
			if (gachaToggleArray [0].GetComponent<Toggle> ().enabled) {
				defaultNum = GachaToggleNum.CRYSTAL;
			}
		} else if (DataManager.GachaType == Constants.GachaTypeNum.GIFT) {
			if (gachaToggleArray [1].GetComponent<Toggle> ().enabled) {
				defaultNum = GachaToggleNum.GIFT;
			}
		} else if (DataManager.GachaType == Constants.GachaTypeNum.GOLD_SINGLE || DataManager.GachaType == Constants.GachaTypeNum.GOLD_BUNDLE) {
			if (gachaToggleArray [2].GetComponent<Toggle> ().enabled) {
				defaultNum = GachaToggleNum.GOLD;
			}
		}

		// Turning this toggle on fires onTappedGachaToggle only if the value actually changes and
		// the tab differs from currentNum. The branch below covers the case where the UI would
		// otherwise not be rebuilt.
		Toggle toggle = gachaToggleArray[(int)defaultNum].GetComponent<Toggle>();
		toggle.isOn = true;

		if (currentNum == defaultNum) {
			// currentNumが更新されないのでここでも呼んでおかないとUIの更新がされない
			SetUpGacha(currentNum);
		}
	}

	public override void Slideout() {
		base.Slideout();

		// Stops the pickup cycle so its tween callbacks do not keep firing after the screen
		// leaves.
		if (isAnimating) {
			StopPickUpPawnAnimation();
		}
	}

	//-------------------
	// Initialize UI
	//-------------------

	private void InitUI() {

		// The child paths are relative to the chara panel.
		rarityImage     = GameObjectHelper.FindGameObject (chara, "ImageRarity").GetComponent<Image> ();
		elementImage    = GameObjectHelper.FindGameObject (chara, "ImageElement").GetComponent<Image> ();
		pickUpCharaName = GameObjectHelper.FindGameObject (chara, "TextCharaName").GetComponent<Text> ();
		pickUpCharaImage= GameObjectHelper.FindGameObject (chara, "ImageChara").GetComponent<Image> ();

		normalSkill = GameObjectHelper.FindGameObject (chara, "CharaSkills/CharaNormalSkill/TextSkill").GetComponent<Text> ();
		leaderSkill = GameObjectHelper.FindGameObject (chara, "CharaSkills/CharaLeaderSkill/TextSkill").GetComponent<Text> ();

		bannerImage = GameObjectHelper.FindDeep (gameObject, "ImageBanner").GetComponent<Image>();
		timeLimit   = GameObjectHelper.FindDeep (gameObject, "TextTimeLimit").GetComponent<Text>();

		// titleObject comes from the base class.
		titleTransform = GameObjectHelper.FindDeep(titleObject, "ImageTitleWindow").GetComponent<Image>().GetComponent(typeof(RectTransform)) as RectTransform;
	}

	//-------------------
	// Initialize Gacha Data
	//-------------------

	private void InitGachaData() {
		// Slots are cleared first, so a gacha no longer in the active list leaves its tab without
		// data.
		this.crystalGachaData = null;
		this.giftGachaData = null;
		this.goldGachaData = null;
		// バナー画像
		foreach(Gacha_Gacha_TableJson gachaInfo in DataManager.GachaFindActiveResponse.GachaList) {
			// If two entries share a type, the later one in the list fills the slot.
			GachaToggleNum t = this.gachaTypeDictionary[gachaInfo.type];
			if (t == GachaToggleNum.CRYSTAL) {
				this.crystalGachaData = gachaInfo;
			} else if (t == GachaToggleNum.GIFT) {
				this.giftGachaData = gachaInfo;
			} else if (t == GachaToggleNum.GOLD) {
				this.goldGachaData = gachaInfo;
			}
		}
	}

	//-------------------
	// Initialize Button
	//-------------------
	/** 通常ボタン */
	private void InitButton() {
		foreach(GachaButtonNum num in Enum.GetValues(typeof(GachaButtonNum))) {
			// Reverse lookup: the first key whose value is num gives the object name to search
			// for. Buttons start hidden until a SetUp method shows the ones for the current tab.
			GameObject element = GameObjectHelper.FindDeep(transform, gachaButtonDictonary.First (c => c.Value == num).Key);
			element.SetActive (false);
			gachaButtonArray.Add (element);
			// ボタンのイベント追加(OnClickListener)
			var button = element.GetComponent<Button>();
			// ThrottleFirst passes the first click and drops any further clicks for
			// Constants.BUTTON_DISABLE_TIME milliseconds, so a quick double tap opens only one
			// dialog.
			button.OnClickAsObservable ().ThrottleFirst (System.TimeSpan.FromMilliseconds (Constants.BUTTON_DISABLE_TIME)).Subscribe( c => {
				OnTappedGachaButton(button.name);
			});
		}

		/** トグル */
		foreach(GachaToggleNum num in Enum.GetValues(typeof(GachaToggleNum))) {
			GameObject element = GameObjectHelper.FindDeep(transform, gachaToggleDictonary.First (c => c.Value == num).Key);
			gachaToggleArray.Add (element);
			var toggle = element.GetComponent<Toggle>();
			// 初期値セットしておく
			toggle.isOn = InitToggle(num);
			toggle.onValueChanged.AddListener((isOn) => {
				onTappedGachaToggle(toggle.name, isOn);
			});
		}

		// 確率表ボタンのイベント追加(OnClickListener)
		gachaRateButton = GameObjectHelper.FindDeep(transform, "ButtonGachaRate");
		// The probability table button stays hidden until ShowRateButton reveals it on the crystal
		// tab.
		gachaRateButton.SetActive (false);
		var e = gachaRateButton.GetComponent<Button>();
		e.OnClickAsObservable ().ThrottleFirst (System.TimeSpan.FromMilliseconds (Constants.BUTTON_DISABLE_TIME)).Subscribe (c => {
			OnTappedGachaRateButton();
		});

	}

	/** 初期表示 */
	private GachaToggleNum InitToggleNum() {
		return initToggleNum;
	}

	/** 初期トグルチェック */
	private bool InitToggle(GachaToggleNum num) {
		return num == InitToggleNum();
	}

	//-------------------
	// Events
	//-------------------

	/** ガチャ確率表示ボタンタップイベント */
	public void OnTappedGachaRateButton() {
		SoundManager.PlaySE(SeNum.UI_TAP);

		// Uses the crystal gacha's rate list, since SetUpGacha shows this button only on the
		// crystal tab.
		ModalGachaRateList.Show(new ModalGachaRateListOptions(){ rateList = this.crystalGachaData.info.rate });
	}

	/** ガチャのトグルタップイベント */
	public void onTappedGachaToggle(string name, bool isOn) {
		// Ignores the off event from the previously selected toggle and any reselection of the
		// current tab. SetUpGacha runs before currentNum is updated, so inside it currentNum still
		// names the old tab.
		if (isOn && !gachaToggleDictonary[name].Equals (currentNum)) {
			SoundManager.PlaySE (SeNum.UI_TAP);

			SetUpGacha (gachaToggleDictonary [name]);
			currentNum = gachaToggleDictonary [name];
		}
	}

	/** ガチャボタンタップイベント */
	public void OnTappedGachaButton(string name) {
		
		SoundManager.PlaySE(SeNum.UI_TAP);
	
		// These starting values reach the confirm dialog unchanged when the selected tab has no
		// gacha data.
		int payment = 5;
		int possession = 10;

		// The dialog delegates capture this variable rather than its value, so when the player
		// taps they see the modal assigned by the Show call.
		ModalCommon modal = null;
		switch (gachaButtonDictonary [name]) {
		case GachaButtonNum.ONE:
			if (currentNum == GachaToggleNum.CRYSTAL) {
				if (ExistGachaData (GachaToggleNum.CRYSTAL)) {
					payment = (int)this.crystalGachaData.amount;
					possession = navigationScript.PossessionValue (this.crystalGachaData.category);

					// The bonus price applies only while the bonus term is active and single-draw
					// bonus uses remain. For example, with the term on and count 2,
					// data.bonus.amount.single replaces amount.
					if (this.crystalGachaData.bonus.term.Value && this.crystalGachaData.bonus.count > 0) {
						payment = crystalGachaData.data.bonus.amount.single.Value;
					}
				}
				modal = ModalCommon.ShowConfirmCrystalGacha (currentCrystalGachaBonus(), payment, 1, possession,
					new ModalCommonOptions () {
					negativeButtonDelegate = () => {
						modal.CloseTransition(() => { return; });
					},
					positiveButtonDelegate = () => {
						this.PositiveDelegateAfterCloseTransition(
							this.crystalGachaData.category,
							payment, possession, true
						);
					}
				});
			} else if (currentNum == GachaToggleNum.GOLD) {
				if (ExistGachaData (GachaToggleNum.GOLD)) {
					payment = (int)this.goldGachaData.amount;
					possession = navigationScript.PossessionValue (this.goldGachaData.category);

					if (this.goldGachaData.bonus.term.Value && this.goldGachaData.bonus.count > 0) {
						payment = goldGachaData.data.bonus.amount.single.Value;
					}

					// A free normal draw is available now, so the dialog and the balance check are
					// skipped and a single draw starts at once.
					if (this.goldGachaData.can_normal.Value) {
						this.ExecuteGacha (true);
						return;
					}
				}
				modal = ModalCommon.ShowConfirmGoldGacha (currentGoldGachaBonus(), payment, 1, possession,
					new ModalCommonOptions () {
					negativeButtonDelegate = () => {
						modal.CloseTransition(() => { return; });
					},
					positiveButtonDelegate = () => {
						this.PositiveDelegateAfterCloseTransition(
							this.goldGachaData.category,
							payment, possession, true
						);
					}
				});
			}
			break;
		case GachaButtonNum.GIFT:
			// 一回引く
			if (currentNum == GachaToggleNum.GIFT) {
				if (ExistGachaData(GachaToggleNum.GIFT)) {
					payment = (int)this.giftGachaData.amount;
					possession = navigationScript.PossessionValue (this.giftGachaData.category);
	
					if (this.giftGachaData.bonus.term.Value && this.giftGachaData.bonus.count > 0) {
						payment = giftGachaData.data.bonus.amount.single.Value;
					}
				}
				// The gift gacha's category picks which currency dialog opens; a category mapped
				// to neither CRYSTAL nor GOLD opens no dialog.
				if (Constants.GachaCategoryTypeDictonary [this.giftGachaData.category] == Constants.GachaCategoryTypeNum.CRYSTAL) {
					modal = ModalCommon.ShowConfirmGiftGachaWithCrystal (currentGiftGachaBonus(), payment, 1, possession,
						new ModalCommonOptions () {
							negativeButtonDelegate = () => {
								modal.CloseTransition(() => { return; });
							},
							positiveButtonDelegate = () => {
								this.PositiveDelegateAfterCloseTransition(
									this.giftGachaData.category,
									payment, possession, true
								);
							}
					});
				} else if (Constants.GachaCategoryTypeDictonary [this.giftGachaData.category] == Constants.GachaCategoryTypeNum.GOLD) {
					modal = ModalCommon.ShowConfirmGiftGachaWithGold (currentGiftGachaBonus(), payment, 1, possession,
						new ModalCommonOptions () {
						negativeButtonDelegate = () => {
							modal.CloseTransition(() => { return; });
						},
						positiveButtonDelegate = () => {
							this.PositiveDelegateAfterCloseTransition(
								this.giftGachaData.category,
								payment, possession, true
							);
						}
					});
				}
			}
			break;
		case GachaButtonNum.TEN:
			if (currentNum == GachaToggleNum.CRYSTAL) {
				if (ExistGachaData (GachaToggleNum.CRYSTAL)) {
					// Ten draws are priced from amount10 and the bonus bundle amount, gated by
					// count10 rather than count. They pass false, so ExecuteGacha records a bundle
					// type.
					payment = (int)this.crystalGachaData.amount10;
					possession = navigationScript.PossessionValue (this.crystalGachaData.category);

					if (this.crystalGachaData.bonus.term.Value && this.crystalGachaData.bonus.count10 > 0) {
						payment = crystalGachaData.data.bonus.amount.bundle.Value;
					}
				}
				modal = ModalCommon.ShowConfirmCrystalGacha (currentCrystalGachaBonus(), payment, 10, possession,
					new ModalCommonOptions () {
					negativeButtonDelegate = () => {
						modal.CloseTransition(() => { return; });
					},
					positiveButtonDelegate = () => {
						this.PositiveDelegateAfterCloseTransition(
							this.crystalGachaData.category,
							payment, possession, false
						);
					}
				});
			} else if (currentNum == GachaToggleNum.GOLD) {
				if (ExistGachaData (GachaToggleNum.GOLD)) {
					payment = (int)this.goldGachaData.amount10;
					possession = navigationScript.PossessionValue (this.goldGachaData.category);

					if (this.goldGachaData.bonus.term.Value && this.goldGachaData.bonus.count10 > 0) {
						payment = goldGachaData.data.bonus.amount.bundle.Value;
					}
				}
				modal = ModalCommon.ShowConfirmGoldGacha (currentGoldGachaBonus(), payment, 10, possession,
					new ModalCommonOptions () {
					negativeButtonDelegate = () => {
						modal.CloseTransition(() => { return; });
					},
					positiveButtonDelegate = () => {
						this.PositiveDelegateAfterCloseTransition(
							this.goldGachaData.category,
							payment, possession, false
						);
					}
				});
			}
			break;
		}
	}

	//-------------------
	// Content Control
	//-------------------

	/** UIの更新 */
	private void SetUpGacha(GachaToggleNum num) {
		// The probability button appears only on the crystal tab.
		switch (num) {
		case GachaToggleNum.CRYSTAL:
			ShowRateButton();
			SetUpCrystalGacha ();
			break;
		case GachaToggleNum.GOLD:
			HideRateButton();
			SetUpGoldGacha ();
			break;
		case GachaToggleNum.GIFT:
			HideRateButton();
			SetUpGiftGacha ();
			break;
		}
	}

	/** ガチャ確率ボタンを表示 */
	private void ShowRateButton() {
		gachaRateButton.SetActive(true);
		// While the rate button is visible, the title window takes TITLEWINDOW_WIDTH_SHORT (544);
		// HideRateButton sets it back to TITLEWINDOW_WIDTH_LONG (568).
		titleTransform.sizeDelta = new Vector2 (TITLEWINDOW_WIDTH_SHORT, titleTransform.sizeDelta.y);
	}

	/** ガチャ確率ボタンを非表示 */
	private void HideRateButton() {
		gachaRateButton.SetActive(false);
		titleTransform.sizeDelta = new Vector2 (TITLEWINDOW_WIDTH_LONG, titleTransform.sizeDelta.y);
	}
	
	/** クリスタルガチャのUI上の表示内容をセット */
	private void SetUpCrystalGacha() {
		// The crystal and gold tabs show the single and ten buttons (indexes 0 and 2); the gift
		// tab shows only index 1.
		gachaButtonArray [0].SetActive (true);
		gachaButtonArray [2].SetActive (true);
		gachaButtonArray [1].SetActive (false);
		oneButtonText.text = "1回引く";
		tenButtonText.text = "11回引く";
		oneButtonWindow.gameObject.SetActive (false);
		tenButtonWindow.gameObject.SetActive (true);

		if (ExistGachaData (GachaToggleNum.CRYSTAL)) {
			payOneText.text = paymentText (this.crystalGachaData, true);
			payTenText.text = paymentText (this.crystalGachaData, false);

			// The pickup cycle runs only when more than one pickup character is listed.
			ChangeCharaInfo (this.crystalGachaData, this.crystalGachaData.pickup_pawn.Count > 1);
		} else {
			// Fixed texts shown when no crystal gacha is active.
			payOneText.text = "<color=#ffcc00>初回限定</color>クリスタル3個";
			payTenText.text = "クリスタル45個";
		}
	}

	/** レアサムガチャのUI上の表示内容をセット */
	private void SetUpGiftGacha() {
		gachaButtonArray [0].SetActive (false);
		gachaButtonArray [2].SetActive (false);
		gachaButtonArray [1].SetActive (true);

		if (ExistGachaData (GachaToggleNum.GIFT)) {
			payGiftText.text = paymentText (this.giftGachaData, true);

			ChangeCharaInfo (this.giftGachaData, this.giftGachaData.pickup_pawn.Count > 1);
		} else {
			payGiftText.text = "<color=#ffcc00>初回限定</color>クリスタル5個";
		}

		// The gift tab's price window is shown whether or not gift data exists.
		giftButtonWindow.gameObject.SetActive (true);
	}

	/** ゴールドガチャのUI上の表示内容をセット */
	private void SetUpGoldGacha() {
		gachaButtonArray [0].SetActive (true);
		gachaButtonArray [2].SetActive (true);
		gachaButtonArray [1].SetActive (false);
		oneButtonText.text = "1回引く";
		tenButtonText.text = "10回引く";
		tenButtonWindow.gameObject.SetActive (false);

		if (ExistGachaData (GachaToggleNum.GOLD)) {
			
			// can_normal means the free single draw is available now. Otherwise the single
			// button's window opens with a countdown built from normal_remain_time.
			if (this.goldGachaData.can_normal.Value) {
				payOneText.text = "ゴールド：" + TextUtil.TextYellow("無料");
				oneButtonWindow.gameObject.SetActive (false);
			} else {
				payOneText.text = paymentText (this.goldGachaData, true);
				oneButtonWindow.gameObject.SetActive (true);
				Text timeText = GameObjectHelper.FindDeep (oneButtonWindow.gameObject, "Text").GetComponent<Text>();
				timeText.text = "無料まであと" + TextUtil.TextRed(TimeUtil.SecondsValueToDHMString(this.goldGachaData.normal_remain_time.Value));
			}
			payTenText.text = paymentText (this.goldGachaData, false);
	
			ChangeCharaInfo (this.goldGachaData, this.goldGachaData.pickup_pawn.Count > 1);
		} else {
			payOneText.text = "ゴールド：100";
			payTenText.text = "ゴールド：1000";
		}
	}
		
	/** 支払内容を文字列で返却する */
	private string paymentText(Gacha_Gacha_TableJson gachaData, bool singleGacha) {
		
		// Builds the price label. For example, a gold gacha with amount10 1000 and no active bonus
		// yields "ゴールド：1000". With an active term and count10 above zero, the bundle bonus price
		// is used instead and the bonus message, in yellow, goes in front.
		string paymentText = string.Empty;
		int payment = 0;
		string bonusPaymentMessage = string.Empty;
		if (singleGacha) {
			payment = (int)gachaData.amount;
			if (gachaData.bonus.term.Value && gachaData.bonus.count > 0) {
				payment = (int)gachaData.data.bonus.amount.single;
				bonusPaymentMessage = TextUtil.TextYellow(gachaData.data.bonus.message);
			}
		} else {
			payment = (int)gachaData.amount10;
			if (gachaData.bonus.term.Value && gachaData.bonus.count10 > 0) {
				payment = (int)gachaData.data.bonus.amount.bundle;
				bonusPaymentMessage = TextUtil.TextYellow(gachaData.data.bonus.message);
			}
		}

		// Any category other than "gold" gets the crystal wording.
		if (gachaData.category.Equals("crystal")) {
			paymentText = "クリスタル" + payment.ToString() + "個";
		} else if (gachaData.category.Equals("gold")) {
			paymentText = "ゴールド：" + payment.ToString();
		} else {
			paymentText = "クリスタル" + payment.ToString() + "個";
		}
		paymentText = bonusPaymentMessage + paymentText;
		return paymentText;
	}

	/** タップしたガチャに対応したPUキャラ画像&情報を表示する また、PUが2種類あった場合はアニメーションを走らせる */
	private void ChangeCharaInfo(Gacha_Gacha_TableJson gachaData, bool doAnimation) {

		// A banner already on disk is shown at once at 698x264. Otherwise, if there is a URL, a
		// loader downloads it and the handler for the gacha's type caches and shows it. A null URL
		// leaves the previous banner in place.
		if (ComUtil.IsExistFileWithUrl (gachaData.image.main.url)) {
			bannerImage.sprite = DLImage.GetSprite (ComUtil.FilenameWithUrl (gachaData.image.main.url), 698, 264);
		} else if (null != gachaData.image.main.url) {
			SA_WWWTextureLoader loader = SA_WWWTextureLoader.Create();
			GachaToggleNum t = this.gachaTypeDictionary[gachaData.type];
			if (t == GachaToggleNum.CRYSTAL) {
				loader.OnLoad += OnBannerImageCrystalLoaded;
			} else if (t == GachaToggleNum.GIFT) {
				loader.OnLoad += OnBannerImageGiftLoaded;
			} else if (t == GachaToggleNum.GOLD) {
				loader.OnLoad += OnBannerImageGoldLoaded;
			}
			loader.LoadTexture (gachaData.image.main.url);
		}

		// The limit window appears only when the limited term is on and time remains.
		if (gachaData.limited_term.term.Value && gachaData.limited_term.remain_time > 0) {
			GameObjectHelper.FindDeep (gameObject, "ImageLimitWindow", true).GetComponent<Image>().gameObject.SetActive (true);
			this.timeLimit.text = "残り" + TextUtil.TextRed(TimeUtil.SecondsValueToDHMString(gachaData.limited_term.remain_time));
		} else {
			GameObjectHelper.FindDeep (gameObject, "ImageLimitWindow", true).GetComponent<Image>().gameObject.SetActive (false);
		}

		// Stops a cycle started for a previous tab before this one resets the index and the alpha.
		if (isAnimating) {
			StopPickUpPawnAnimation();
		}

		currentPickUpIndex = 0;
		SetUpCharaInfo (gachaData);
		// Only here does isAnimating become true; every later step of the cycle is driven by tween
		// callbacks.
		if (doAnimation) {
			isAnimating = true;
			// This tween works as a 3-second timer: its update target waitAnimation does nothing,
			// and its completion starts the fade-out. The callbacks are named by method name
			// string, so renaming these methods breaks the chain.
			StansAssets.Animation.iTween.ValueTo(chara, StansAssets.Animation.iTween.Hash("from", 0f,
				"to", 1f, "time", 3f,
				"onupdate", "waitAnimation", "onupdatetarget", gameObject,
				"oncomplete", "StartPickUpPawnAnimation", "oncompletetarget", gameObject));
		}
	}

	/** アニメーション待機(3秒後にアニメーションを開始する) */
	private void waitAnimation() {
	}

	/** PUキャラクター画像アニメーションをスタートする */
	private void StartPickUpPawnAnimation() {
		// Order of the cycle: fade out, CompleteFadeoutHandler switches the character, fade in,
		// CompleteFadeinHandler waits 3 seconds, then this method runs again.
		CharaFadeout();
	}

	private void CharaFadein() {
		StansAssets.Animation.iTween.ValueTo(chara, StansAssets.Animation.iTween.Hash("from", 0f,
			"to", 1f, "time", Constants.ANIMATION_TIME,
			"onupdate", "UpdateCharaAlphaValue", "onupdatetarget", gameObject,
			"oncomplete", "CompleteFadeinHandler", "oncompletetarget", gameObject));
	}

	private void CompleteFadeinHandler() {
		StansAssets.Animation.iTween.ValueTo(chara, StansAssets.Animation.iTween.Hash("from", 0f,
			"to", 1f, "time", 3f,
			"onupdate", "waitAnimation", "onupdatetarget", gameObject,
			"oncomplete", "StartPickUpPawnAnimation", "oncompletetarget", gameObject));
	}

	private void CharaFadeout() {
		StansAssets.Animation.iTween.ValueTo(chara, StansAssets.Animation.iTween.Hash("from", 1f,
			"to", 0f, "time", Constants.ANIMATION_TIME,
			"onupdate", "UpdateCharaAlphaValue", "onupdatetarget", gameObject,
			"oncomplete", "CompleteFadeoutHandler", "oncompletetarget", gameObject));
	}

	private void CompleteFadeoutHandler() {
		// Advances the index and wraps it, so with two pickups it goes 0, 1, 0. The data comes
		// from currentNum, which onTappedGachaToggle has already updated by the time the first
		// wait ends.
		currentPickUpIndex++;
		Gacha_Gacha_TableJson gachaData = null;
		if (currentNum == GachaToggleNum.CRYSTAL) {
			gachaData = this.crystalGachaData;
		} else if (currentNum == GachaToggleNum.GIFT) {
			gachaData = this.giftGachaData;
		} else {
			gachaData = this.goldGachaData;
		}
		if (currentPickUpIndex >= gachaData.pickup_pawn.Count){
			currentPickUpIndex = 0;
		}
		SetUpCharaInfo (gachaData);
		this.CharaFadein ();
	}

	/// <summary>
	/// Receives the tweened value (0 to 1 or 1 to 0) and sets it as the alpha of the ImageChara
	/// child, keeping its colour.
	/// </summary>
	private void UpdateCharaAlphaValue(float alpha) {
		if(chara != null) {
			Image image = GameObjectHelper.FindDeep (chara, "ImageChara", true).GetComponent<Image>();
			Color c = image.color;
			image.color = new Color (c.r, c.g, c.b, alpha);
		}
	}

	/** PUキャラ画像アニメーションをストップする */
	private void StopPickUpPawnAnimation() {
		// Stops every "value" tween on chara, including both the wait timers and the fades.
		isAnimating = false;
		// iTweenの停止
		StansAssets.Animation.iTween.Stop(chara, "value");
		// 透明度を適切な値に戻しておかないとストップ後の表示がアニメーション途中の透明度になってしまう
		if(chara != null) {
			Image image = GameObjectHelper.FindDeep (chara, "ImageChara", true).GetComponent<Image>();
			Color c = image.color;
			image.color = new Color (c.r, c.g, c.b, 1);
		}
	}

	/** PUキャラクターの情報を表示する */
	private void SetUpCharaInfo(Gacha_Gacha_TableJson gachaData) {
		// currentPickUpIndex must be valid for both pickup_pawn and pickup_pawn_skill.
		string url = gachaData.pickup_pawn[currentPickUpIndex].image.main.url;
		Image charaImage = GameObjectHelper.FindDeep (gameObject, "ImageChara", true).GetComponent<Image> ();
		charaImage.sprite = DLImage.GetSprite (ComUtil.FilenameWithUrl (url), Constants.MAIN_SMALL_IMAGE_SIZE_WIDTH, Constants.MAIN_SMALL_IMAGE_SIZE_HEIGHT);
		// レアリティ
		int rarity = gachaData.pickup_pawn [currentPickUpIndex].data.rarity.Value;
		// The rarity number is appended to the file name, so rarity 5 loads "rarity_rank5" from
		// Resources.
		this.rarityImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "rarity_rank" + rarity);
		// 属性
		Attribute attribute = EnumUtil.ValueOfAttribute (gachaData.pickup_pawn [currentPickUpIndex].data.element);
		this.elementImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + elementImageNameDictionary[attribute]);
		// シンボルネーム
		this.pickUpCharaName.text = gachaData.pickup_pawn [currentPickUpIndex].data.name;

		this.normalSkill.text = gachaData.pickup_pawn_skill [currentPickUpIndex].normal.skill.description;
		this.leaderSkill.text = gachaData.pickup_pawn_skill [currentPickUpIndex].leader.skill.description;
	}

	private void PositiveDelegateAfterCloseTransition(string category, int payment, int possession, bool singleGacha) {
		// For example, payment 50 with possession 30 skips the draw. A gold-category gacha sends
		// the player to Home's QUEST destination, and any other category to the shop's BUY page.
		if (possession < payment) {
			if (Constants.GachaCategoryTypeDictonary [category] == Constants.GachaCategoryTypeNum.GOLD) {
				navigationScript.OnTappedButtonHome (Home.HomeButtonNum.QUEST);
			} else {
				navigationScript.OnTappedButtonShop (Shop.ShopButtonNum.BUY);
			}
		} else {
			this.ExecuteGacha (singleGacha);
		}
	}

	/** ガチャ実行 */
	private void ExecuteGacha(bool singleGacha) {

		// gachaId stays 0 when the current tab has no data.
		int gachaId = 0;
		// The cast keeps the tab's integer value, so the result depends on how
		// Constants.GachaTypeNum numbers its members. Ten draws then override it with a bundle
		// type, which Init maps back to the same tab.
		DataManager.GachaType = (Constants.GachaTypeNum)currentNum;
		if (currentNum == GachaToggleNum.CRYSTAL) {
			if (ExistGachaData (GachaToggleNum.CRYSTAL)) {
				DataManager.Select_Gacha = crystalGachaData;
				gachaId = (int)crystalGachaData.id;
			}
			if (!singleGacha) {
				DataManager.GachaType = Constants.GachaTypeNum.CRYSTAL_BUNDLE;
			}
		} else if (currentNum == GachaToggleNum.GIFT) {
			if (ExistGachaData (GachaToggleNum.GIFT)) {
				DataManager.Select_Gacha = giftGachaData;
				gachaId = (int)giftGachaData.id;
			}
		} else if (currentNum == GachaToggleNum.GOLD) {
			if (ExistGachaData (GachaToggleNum.GOLD)) {
				DataManager.Select_Gacha = goldGachaData;
				gachaId = (int)goldGachaData.id;
			}
			if (!singleGacha) {
				DataManager.GachaType = Constants.GachaTypeNum.GOLD_BUNDLE;
			}
		}

		// DataManager.Select_Gacha holds the full entry, and only the id is passed to the
		// navigation script.
		navigationScript.OnTappedGachaButton (gachaId);
	}

	private bool ExistGachaData(GachaToggleNum num) {
		if (num == GachaToggleNum.CRYSTAL) {
			return crystalGachaData != null;
		} else if (num == GachaToggleNum.GIFT) {
			return giftGachaData != null;
		} else if (num == GachaToggleNum.GOLD) {
			return goldGachaData != null;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Bonus note for the confirm dialog: the gacha's memo, or null when there is no data or no
	/// memo.
	/// </summary>
	private string currentCrystalGachaBonus() {
		return ExistGachaData (GachaToggleNum.CRYSTAL) && crystalGachaData.memo != null ? crystalGachaData.memo : null;
	}

	private string currentGiftGachaBonus() {
		return ExistGachaData(GachaToggleNum.GIFT) && giftGachaData.memo != null ? giftGachaData.memo : null;
	}

	private string currentGoldGachaBonus() {
		return ExistGachaData(GachaToggleNum.GOLD) && goldGachaData.memo != null ? goldGachaData.memo : null;
	}

	/// <summary>
	/// Called by the loader when the texture has downloaded. It caches the texture under the banner
	/// URL, then after Constants.DLIMAGE_DISPLAY_WAIT_SECONDS reads it back as a 512x512 sprite and
	/// shows it only if one was found.
	/// </summary>
	private void OnBannerImageCrystalLoaded(Texture2D tex) {
		DLImage.CacheImage(tex, crystalGachaData.image.main.url);

		//downloadの成功通知から表示までに待ち時間を作る
		CoroutineCommon.CallWaitForSeconds(Constants.DLIMAGE_DISPLAY_WAIT_SECONDS, () => {
			Sprite getSprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(crystalGachaData.image.main.url), 512, 512);
			if(getSprite != null) {
				bannerImage.sprite = getSprite;
			}
		});
	}

	/// <summary>
	/// Same steps as the crystal handler, using the gift slot's URL.
	/// </summary>
	private void OnBannerImageGiftLoaded(Texture2D tex) {
		DLImage.CacheImage(tex, giftGachaData.image.main.url);

		//downloadの成功通知から表示までに待ち時間を作る
		CoroutineCommon.CallWaitForSeconds(Constants.DLIMAGE_DISPLAY_WAIT_SECONDS, () => {
			Sprite getSprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(giftGachaData.image.main.url), 512, 512);
			if(getSprite != null) {
				bannerImage.sprite = getSprite;
			}
		});
	}

	/// <summary>
	/// Same steps as the crystal handler, using the gold slot's URL.
	/// </summary>
	private void OnBannerImageGoldLoaded(Texture2D tex) {
		DLImage.CacheImage(tex, goldGachaData.image.main.url);

		//downloadの成功通知から表示までに待ち時間を作る
		CoroutineCommon.CallWaitForSeconds(Constants.DLIMAGE_DISPLAY_WAIT_SECONDS, () => {
			Sprite getSprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(goldGachaData.image.main.url), 512, 512);
			if(getSprite != null) {
				bannerImage.sprite = getSprite;
			}
		});
	}
}
