/*
 * Shows the player's home status panel: rank, gift points and rank icon, crystal and gold totals,
 * an experience gauge, a stamina gauge with countdown, and a row of BP icons. Awake caches the
 * gauge RectTransforms and three texts under playerInfoGroup, Start blanks the displays, and
 * UpdateStatus copies DataManager.UserLookupResponse into the UI and into cached counters. Update
 * then re-derives stamina and BP every frame from those counters and the device clock, so the
 * stamina text, stamina gauge and BP icons set by UpdateStatus are replaced on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;

public class StatusInfo : MonoBehaviour
{
	private const float EXP_GAUGE_WIDTH		= 252.0f;	//!< 経験値のゲージの横幅
	private const float VITAL_GAUGE_WIDTH	= 252.0f;	//!< 回復のゲージの横幅

	[SerializeField] private Text playerRankText;
	[SerializeField] private Text giftRankText;
	[SerializeField] private Image		giftRankIconImage;	//!< ギフト・ランクアイコン
	[SerializeField] private Text crystalText;
	[SerializeField] private Text goldText;
	[SerializeField] private Image[] bpCounts;
	[SerializeField] private Text bpStockCounts;

	[SerializeField] private Text nextExpText;
	[SerializeField] private GameObject expGaugeMaskImage;

	[SerializeField] private Text		vitalInfoText;
	[SerializeField] private Text		vitalRecoverTimeText;
	[SerializeField] private GameObject vitalGaugeMaskImage;
	[SerializeField] private GameObject playerInfoGroup;

	/// <summary>
	/// Copied from the user data by UpdateStatus and read every frame by BPUpdate; the finish time
	/// is compared with UnixTime.ToUnixTime(DateTime.Now), so it is used as a Unix time in seconds,
	/// and zero counts as fully recovered.
	/// </summary>
	private int bp_now, bp_max;
	private long bp_recover_finish_time;

	private RectTransform maskExpRectTransform;	//!< 経験値・ゲージのMask用のrectTransform

	//スタミナの現在値
	int vital_now = 0;
	//スタミナの最大値
	int vital_max = 0;
	// スタミナを全回復する時間
	private long vital_recover_finish_time = 0;

	
	private RectTransform	maskVitalRectTransform;	//!< スタミナ・ゲージのMask用のrectTransform

	private Text playerInfoPlayerNameText;
	private Text playerInfoVitalRecoverTimeText;
	private Text playerInfoBPRecoverTimeText;

	/// <summary>
	/// Needs Awake to have run first, since it writes through maskExpRectTransform and the three
	/// player-info texts resolved there.
	/// </summary>
	public void UpdateStatus()
	{
		User_User_TableJson data = DataManager.UserLookupResponse.result;

		playerRankText.text = data.data.rank.ToString();
		giftRankText.text = data.data.gift_point.ToString();
		this.giftRankIconImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "giftrank_" + data.data.gift_rank);
		
		if (DataManager.UserLookupResponse != null) {
			User_UserData_TableJson userData = DataManager.UserLookupResponse.result.data;
			// Fraction of the current rank's span already earned: experience 150, rank_exp_min 100
			// and 50 to go gives 50 / (50 + 50) = 0.5, so the mask becomes 252 * 0.5 = 126 wide.
			float nowExpRate = (userData.experience - userData.rank_exp_min).Value / 
					(float)((userData.experience - userData.rank_exp_min) + userData.remain_exp_to_next_rank).Value;
			maskExpRectTransform.sizeDelta = new Vector2(EXP_GAUGE_WIDTH * nowExpRate, maskExpRectTransform.sizeDelta.y);
		}

		nextExpText.text = (data.data.remain_exp_to_next_rank != null && data.data.remain_exp_to_next_rank < 0 ? string.Empty : "@" + data.data.remain_exp_to_next_rank);

		vital_now = (int)data.data.stamina;
		vital_max = (int)data.data.stamina_max;

		vitalInfoText.text = string.Format(data.data.stamina + "/" + data.data.stamina_max);

		vital_recover_finish_time = (long)data.data.recovered_at;

		// Free and purchased crystals are summed, and "#,0" adds group separators, so 12345 shows
		// as 12,345 where the culture groups with commas.
		crystalText.text = string.Format("{0:#,0}", data.data.crystal_free + data.data.crystal_purchased);
		goldText.text = string.Format("{0:#,0}", data.data.gold);
		
		this.bp_now = (int)data.data.bp;
		this.bp_max = (int)data.data.bp_max;
		// Icons at indexes below the clamped BP count are switched on and the rest off; with bp 7
		// and five icons, all five show.
		int drawableBPCount = ComUtil.Clamp((int)data.data.bp, 0, bpCounts.Length);
		for (int i = 0; i < bpCounts.Length; i++)
		{
			bpCounts[i].gameObject.SetActive(i < drawableBPCount);
		}
		this.bp_recover_finish_time = (long)data.data.bp_recovered_at;
		bpStockCounts.text = TextUtil.TextGreen("+" + ComUtil.Clamp((int)data.data.bp_stock, 0, 99));

		playerInfoPlayerNameText.text = TextUtil.TextYellow(data.name);
		playerInfoVitalRecoverTimeText.text = TextUtil.TextRed(TimeUtil.SecondsValueToHMSString(vital_recover_finish_time, false));
		playerInfoBPRecoverTimeText.text = TextUtil.TextRed(TimeUtil.SecondsValueToHMSString(bp_recover_finish_time, false));
	}

	/// <summary>
	/// Looks up the gauge RectTransforms and the three player-info texts once, by child name under
	/// playerInfoGroup, so later updates reuse them.
	/// </summary>
	void Awake()
	{
		maskVitalRectTransform = this.vitalGaugeMaskImage.GetComponent<RectTransform>();
		maskExpRectTransform = this.expGaugeMaskImage.GetComponent<RectTransform>();
		playerInfoPlayerNameText = GameObjectHelper.FindDeep (playerInfoGroup, "TextPlayerName").GetComponent<Text>();
		playerInfoVitalRecoverTimeText = GameObjectHelper.FindDeep (playerInfoGroup, "TextVitalRecoverTime").GetComponent<Text>();
		playerInfoBPRecoverTimeText = GameObjectHelper.FindDeep (playerInfoGroup, "TextBPRecoverTime").GetComponent<Text>();

	}

	/// <summary>
	/// Empties every text and collapses both gauges to zero width until UpdateStatus supplies data.
	/// </summary>
	void Start()
	{
		this.playerRankText.text = string.Empty;
		this.giftRankText.text = string.Empty;
		this.maskExpRectTransform.sizeDelta = new Vector2(0.0f, this.maskExpRectTransform.sizeDelta.y);
		this.nextExpText.text = string.Empty;
		this.vitalInfoText.text = string.Empty;
		this.maskVitalRectTransform.sizeDelta = new Vector2(0.0f, this.maskVitalRectTransform.sizeDelta.y);
		this.crystalText.text = string.Empty;
		this.goldText.text = string.Empty;
		for (int i = 0; i < bpCounts.Length; i++)
		{
			bpCounts[i].gameObject.SetActive(false);
		}
		bpStockCounts.text = string.Empty;

	}

	void Update()
	{
		this.VitalUpdate();
		this.BPUpdate();
	}

	//体力の回復更新
	void VitalUpdate()
	{
		string time = "00:00";

		/// 自分の持っているスタミナの回復予定時間
		long currentTime = UnixTime.ToUnixTime(System.DateTime.Now);
		long addVital = 0;
		long latestVital = 0;

		// 現在の時間と回復予定の時間を比較し、まだ回復する予定があるかどうかを確認
		long diffSeconds = vital_recover_finish_time - currentTime;
		// スマホの時間をいじっているかどうか、スタミナが最大かを確認する
		if(diffSeconds <= 0 || vital_recover_finish_time == 0 )
		{
			// Recovery is over or no time is set: the larger of current and maximum stamina is
			// shown, so stamina above the maximum stays visible.
			latestVital = (vital_now > vital_max) ? vital_now : vital_max;
		}
		else
		{
			// 回復予定の時間を割って、本日終了まで何回回復をするのかを計算
			addVital = diffSeconds / 300L;
			// ホームステータスで持っているスタミナの値と本日終了時のスタミナの値(本日終了でスタミナ最大なら、本日終了時は最大値まで回復)を比較して、レンジを求める
			// 上記求めたレンジを加算して表示しても良い結果になるので、表示用の値に加算(回復する数)分を調整する
			addVital = vital_max - vital_now - (addVital+1);
			// 現在表示しているスタミナの値 + 回復するスタミナの値 = 現在のスタミナ + スタミナレンジ
			latestVital = vital_now + addVital;
			
			// その上で回復しきっているとき（超えたとき）には回復アニメーションは行わなくて良いからスタミナの時間を"00:00"に戻しつつ、スタミナの値を最大値固定する
			if(latestVital >= vital_max)
			{
				time = "00:00";
				latestVital = vital_max;
			}
			else
			{
				// それ以外の時には
				// 上記で求めた回復するスタミナの値分ずらす形で
				// 全回復までの時間を求めるために回復する予定の時間から何回回復させたかをかけて、回復するスタミナの値の時間を余計にずらす
				// スタミナから回復する時間をずらす
				diffSeconds %= 300L;
				// This branch shows vital_max - diffSeconds / 300 - 1, independent of vital_now,
				// one point per 300 seconds, and diffSeconds now holds the time to the next point.
				// With vital_max 50 and 1000 seconds left: 1000 / 300 = 3, stamina 50 - 4 = 46,
				// remainder 100, shown as "1:40".
				long min = diffSeconds / 60;
				long sec = diffSeconds % 60;
				
				time = string.Format("{0:0}:{1:00}", min, sec);
			}
		}

		this.vitalRecoverTimeText.text = time;

		float nowVitlRate = latestVital / (float)vital_max;

		vitalInfoText.text = latestVital + "/" + vital_max;
		
		maskVitalRectTransform.sizeDelta = new Vector2(VITAL_GAUGE_WIDTH * nowVitlRate, maskVitalRectTransform.sizeDelta.y);

		// Recomputed because the remainder step changed diffSeconds; a past finish time clamps to
		// zero so the countdown never goes negative.
		diffSeconds = vital_recover_finish_time - currentTime;
		if(diffSeconds < 0){
			diffSeconds = 0;
		}
		playerInfoVitalRecoverTimeText.text = TimeUtil.SecondsValueToHMSString(diffSeconds, true);
	}

	void BPUpdate()
	{
		long currentTime = UnixTime.ToUnixTime(System.DateTime.Now);
		// BP follows the same scheme at one point per 3600 seconds: latestBP = bp_max -
		// diffSeconds / 3600 - 1. With bp_max 5 and 7300 seconds left, 7300 / 3600 = 2, so 5 - 3 =
		// 2 icons show.
		long addBP = 0, latestBP = 0;

		// 現在の時間と回復予定の時間を比較し、まだ回復する予定があるかどうかを確認
		long diffSeconds = bp_recover_finish_time - currentTime;
		// スマホの時間をいじっているかどうか、BPが最大かを確認する
		if(diffSeconds <= 0 || bp_recover_finish_time == 0 )
		{
			// Unlike stamina, a value above the maximum is not kept; it is pinned to bp_max.
			latestBP = bp_max;
		}
		else
		{
			// 回復予定の時間を割って、何回回復をするのかを計算
			addBP = diffSeconds / 3600L;
			// 表示用の値に加算(回復する数)分を調整する
			addBP = bp_max - bp_now - (addBP+1);
			// 現在のBP + 回復するBPの値
			latestBP = bp_now + addBP;
			
			// 回復しきっているとき（超えたとき）にはBPの値を最大値固定する
			if(latestBP >= bp_max)
			{
				latestBP = bp_max;
			}
		}

		// Clamped to bp_max as well as zero; array entries at or past that count stay hidden.
		int drawableBPCount = ComUtil.Clamp((int)latestBP, 0, bp_max);
		for (int i = 0; i < bpCounts.Length; i++)
		{
			bpCounts[i].gameObject.SetActive(i < drawableBPCount);
		}

		diffSeconds = bp_recover_finish_time - currentTime;
		if(diffSeconds < 0){
			diffSeconds = 0;
		}
		playerInfoBPRecoverTimeText.text = TimeUtil.SecondsValueToHMSString(diffSeconds, true);
	}
}
