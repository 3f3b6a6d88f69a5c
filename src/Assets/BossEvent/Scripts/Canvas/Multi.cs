/*
 * Drives the boss event canvas. Init first decides from DataManager.Encounter whether the player's
 * own battle is in progress. It records that battle's id in DataManager.Target_Encounter_id, or -1
 * when there is none, and toggles the before-battle and in-battle groups. InitDisplay then wires
 * the buttons and fills in the player's contribution and rank, the days left, the event banner,
 * the rescue badge and, during the player's own battle, the boss's icon, level, HP bar and
 * countdown. Button taps travel from the button's GameObject name through multiButtonDictonary to
 * the enum value, which is passed to navigationScript.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using UniRx;

/// <summary>
/// ギガギフトバトル(ボス登場前画面) Canvas
/// </summary>
public class Multi : CanvasBase
{
	/// <summary>
	/// InitButton walks these values in declared order. Each value needs an entry in
	/// multiButtonDictonary.
	/// </summary>
	public enum MultiButtonNum
	{
		BATTLE,		//!< バトルボタン
		RETRY,		//!< 復活ボタン
		LOG, 		//!< 戦歴ボタン
		RESQUE,		//!< 救援リクエストボタン
		RANKING,	//!< ランキングボタン
		HISTORY,	//!< 戦歴ボタン
		REWARD		//!< 報酬一覧ボタン
	}

	/// <summary>
	/// The keys are GameObject names. InitButton searches for them under this canvas, and
	/// OnTappedMultiButton maps a tapped button's name back to its enum value.
	/// </summary>
	private Dictionary<string, MultiButtonNum> multiButtonDictonary = new Dictionary<string, MultiButtonNum>(){
		{"ButtonBattleGiftKeeper",		MultiButtonNum.BATTLE},		// バトルボタン
		{"ButtonRetry",			MultiButtonNum.RETRY},	// 復活ボタン
		{"ButtonLog",			MultiButtonNum.LOG},	// 戦歴ボタン
		{"ButtonResuqueRequest",MultiButtonNum.RESQUE},	// 救援リクエストボタン
		{"ButtonRanking",		MultiButtonNum.RANKING},// ランキングボタン
		{"ButtonHistory",		MultiButtonNum.HISTORY},// 戦歴ボタン
		{"ButtonRewardList",	MultiButtonNum.REWARD}	// 報酬一覧ボタン
	};

	/// <summary>
	/// Filled by InitButton with one button per enum value, in enum order.
	/// </summary>
	List<GameObject> multiButtonArray = new List<GameObject>();

	/// <summary>
	/// 戦闘開始前
	/// </summary>
	[SerializeField]
	private GameObject beforeBattleGroup = null;

	/// <summary>
	/// 戦闘中
	/// </summary>
	[SerializeField]
	private GameObject nowBattleGroup = null;

	/// <summary>
	/// The width of this object's RectTransform is scaled to show the boss's remaining HP.
	/// </summary>
	[SerializeField]
	private GameObject gaugeMaskObject = null;

	/// <summary>
	/// 獲得貢献度の値
	/// </summary>
	[SerializeField]
	private Text contributionValueText = null;

	/// <summary>
	/// ランキングの値
	/// </summary>
	[SerializeField]
	private Text rankingValueText = null;

	/// <summary>
	/// ボス
	/// </summary>
	[SerializeField]
	private CharaIcon bossCharaIcon = null;

	/// <summary>
	/// ボスの名前
	/// </summary>
	[SerializeField]
	private Text bossNameText = null;

	/// <summary>
	/// ボスのレベル
	/// </summary>
	[SerializeField]
	private Text bossLevelValueText = null;

	/// <summary>
	/// ボスのHP
	/// </summary>
	[SerializeField]
	private Text bossVitalValueText = null;

	/// <summary>
	/// 救援報酬の値
	/// </summary>
	[SerializeField]
	private Text helperValueText = null;

	/// <summary>
	/// 救援リクエスト通知
	/// </summary>
	[SerializeField]
	private GameObject resqueRequestBadgeObject = null;

	/// <summary>
	/// 残り時間
	/// </summary>
	[SerializeField]
	private Text battleRemainTimeText = null;

	/// <summary>
	/// ランキング集計日までの残り日数
	/// </summary>
	[SerializeField]
	private Text remainDaysText = null;

	/// <summary>
	/// Shows the event's top banner, either from the cached file or after a download.
	/// </summary>
	[SerializeField]
	private Image bannerImage = null;

	/// <summary>
	/// イベントチュートリアル
	/// </summary>
	[SerializeField]
	private MultiPageTutorial Tutorial = null;

	/// <summary>
	/// 開幕処理
	/// </summary>
	protected override void Awake()
	{
		// Hands Tutorial.Play to CallbackFinishSlidein, then runs the base Awake.
		CallbackFinishSlidein(this.Tutorial.Play);
		base.Awake();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init()
	{
		base.Init ();

		// 戦闘中かどうかの判定
		if (DataManager.Encounter == null) {
			// Encounterが空なら戦闘終了ってことにする
			DataManager.Target_Encounter_id = -1;
			beforeBattleGroup.SetActive (true);
			nowBattleGroup.SetActive (false);
		} else {
			Dorroto.PriveFenClient.Sdk.Model.Encounter_TableJson encounter = DataManager.Encounter;

			// Only the player's own encounter whose subduing status is "now" counts as an active
			// battle. Everything else is treated as finished.
			if (encounter.user_id == DataManager.user_id && encounter.data.status.subduing == "now") {
				beforeBattleGroup.SetActive (false);
				nowBattleGroup.SetActive (true);

				DataManager.Target_Encounter_id = encounter.id.Value;		// 戦闘中のEncounterのIDをセットしておく
			} else {
				// 自分のユーザーIDでなければ戦闘終了ってことにする
				DataManager.Target_Encounter_id = -1;
				beforeBattleGroup.SetActive (true);
				nowBattleGroup.SetActive (false);
			}
		}

		// The display is filled only after the battle state and Target_Encounter_id have been
		// decided.
		InitDisplay ();
	}

	//ボタンの初期設定
	private void InitButton()
	{
		var buttons = System.Enum.GetValues(typeof(MultiButtonNum));
		foreach (MultiButtonNum val in buttons) {
			// First throws if an enum value has no dictionary entry. The GameObject that FindDeep
			// finds is then used directly.
			GameObject button = GameObjectHelper.FindDeep (this.transform, multiButtonDictonary.First (c => c.Value == val).Key, true);
			multiButtonArray.Add(button);

			var btn = button.GetComponent<Button>();
			// ThrottleFirst lets one click through and ignores further clicks for
			// BUTTON_DISABLE_TIME milliseconds.
			btn.OnClickAsObservable()
				.ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME))
				.Subscribe((x) => { OnTappedMultiButton(btn.name); });
		}
	}

	private void InitDisplay()
	{
		// ボタンの初期設定
		InitButton();

		// スコア
		contributionValueText.text = TextUtil.TextYellow(ComUtil.ClampMin(DataManager.MultiplayLookupResponse.ContributionSummary, 0));
		rankingValueText.text = TextUtil.TextPink(ComUtil.MakeRankingText(DataManager.MultiplayLookupResponse.RankSummary, DataManager.MultiplayLookupResponse.RankingMax));

		// ランキング集計まであと
        if (DataManager.RaidEvent != null) {
            // TimeSpan.Days drops the leftover hours. For example, 2 days and 23 hours left shows
            // 2日.
            System.TimeSpan st = UnixTime.FromUnixTime (DataManager.RaidEvent.end_at.Value) - System.DateTime.Now;
            remainDaysText.text = "ランキング集計まであと" + TextUtil.TextRed((st.Days) + "日");
        }

        // バナー
        if (DataManager.RaidEvent != null && DataManager.RaidEvent.image_top_url != null) {
			// A cached banner becomes a 576 by 136 sprite straight away. Otherwise the banner is
			// downloaded, and OnBannerImageLoaded handles the result.
			if (ComUtil.IsExistFileWithUrl (DataManager.RaidEvent.image_top_url)) {
				bannerImage.sprite = DLImage.GetSprite (ComUtil.FilenameWithUrl (DataManager.RaidEvent.image_top_url), 576, 136);
			} else if (DataManager.RaidEvent.image_top_url != null) {
				SA_WWWTextureLoader texLoad = SA_WWWTextureLoader.Create();
				texLoad.OnLoad += OnBannerImageLoaded;
				texLoad.LoadTexture(DataManager.RaidEvent.image_top_url);
			} else {
				bannerImage.gameObject.SetActive (false);
			}

			// The battle background is only downloaded and cached here. It is not shown on this
			// canvas.
			if (!ComUtil.IsExistFileWithUrl (DataManager.RaidEvent.image_battle_url) && DataManager.RaidEvent.image_battle_url != null) {
				SA_WWWTextureLoader texLoad = SA_WWWTextureLoader.Create();
				texLoad.OnLoad += OnBackgroundImageLoaded;
				texLoad.LoadTexture(DataManager.RaidEvent.image_battle_url);
			}
		}

		// 救援通知(個数)
		int rescueCount = DataManager.MultiplayLookupResponse.ResucueCount;
		// The number of pending rescue requests sets the badge.
		ComUtil.BadgeDisplay(resqueRequestBadgeObject, rescueCount);

		// 戦闘中
		if (DataManager.Encounter != null) {
			Dorroto.PriveFenClient.Sdk.Model.Encounter_TableJson encounter = DataManager.Encounter;
			// Boss details are filled only under the same own-battle condition that Init uses.
			if (encounter.user_id == DataManager.user_id && encounter.data.status.subduing == "now") {
				var boss = new CharaInfo(DataManager.MultiplayLookupResponse.BossPawnId);
				bossCharaIcon.SetBookInfo (
					boss,
					new CharaBookIconInfo {
						useBookNo = false,
						useRarity = false
					}
				);

				bossNameText.text = DataManager.MultiplayLookupResponse.BossName;

                if (DataManager.Encounter == null)
                {
                    bossLevelValueText.text = TextUtil.TextPink(DataManager.RaidEventSummary.data.enemy.level);

                }
                else bossLevelValueText.text = TextUtil.TextPink(DataManager.Encounter.data.enemy.level);

                if (DataManager.Encounter != null)
                {
                    // 残りHP
                    bossVitalValueText.text = DataManager.Encounter.data.status.remaining_vitality.ToString();

                    // ボスのHPバー
                    RectTransform rectT = gaugeMaskObject.GetComponent<RectTransform>();
                    Vector2 rt = rectT.sizeDelta;
                    // Scales the mask's current width by remaining HP over max HP. For example, a
                    // width of 400 with 300 of 1200 HP left becomes 100. It assumes the full width
                    // is still set when this runs.
                    rt.x = rt.x * ((float)DataManager.Encounter.data.status.remaining_vitality.Value / (float)DataManager.Encounter.data.enemy.vitality.Value);
                    rectT.sizeDelta = rt;

                    // バトル残り時間
                    battleRemainTimeText.GetComponent<CountdownText>().StartCountdown(
                        Constants.TextColorNum.YELLOW,
                       DataManager.Encounter.created_at.Value + DataManager.MultiplayLookupResponse.BattleLimitTime
                       );
                }
				// 救援参戦者数
				helperValueText.text = DataManager.MultiplayLookupResponse.EncounterCountText;
			}
		}
	}

	protected override void Start()
	{
		base.Start ();
	}

	protected override void Update()
	{
		base.Update ();
	}

	/// <summary>
	/// ギガギフトバトルキャンバスのタブボタン押下時処理
	/// </summary>
	public void OnTappedMultiButton(string name)
	{
		// The tap sound plays even when no navigationScript is set.
		SoundManager.PlaySE (SeNum.UI_TAP);
		if (navigationScript != null) {
			// The tapped button's name is looked up in multiButtonDictonary to get the enum value
			// passed to navigation.
			navigationScript.OnTappedButtonMulti(multiButtonDictonary[name]);
		}
	}

	/// <summary>
	/// 上部にだすバナー
	/// </summary>
	void OnBannerImageLoaded(Texture2D tex)
	{
		// Caches the downloaded texture under the banner URL. After DLIMAGE_DISPLAY_WAIT_SECONDS
		// it reads the cached file back as a 512 by 512 sprite and shows it only if the read
		// succeeds.
		DLImage.CacheImage(tex, DataManager.RaidEvent.image_top_url);
		CoroutineCommon.CallWaitForSeconds(Constants.DLIMAGE_DISPLAY_WAIT_SECONDS, delegate{
			Sprite icon = DLImage.GetSprite(ComUtil.FilenameWithUrl(DataManager.RaidEvent.image_top_url), 512, 512);
			if (icon != null) {
				this.bannerImage.sprite = icon;
			}
		});
	}

	/// <summary>
	/// ボス背景
	/// </summary>
	void OnBackgroundImageLoaded(Texture2D tex)
	{
		// Only caches the background under its URL, so a later screen can load it from the cache.
		DLImage.CacheImage(tex, DataManager.RaidEvent.image_battle_url);
	}
}
