/*
 * Renders one rescue request: the requester, the boss's name, level and remaining vitality, a
 * vitality gauge, the rescuer count, time left and a battle-in-progress marker. The gauge is a
 * mask whose width is scaled by remaining over maximum vitality. Full width is the mask width
 * captured on the first update.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResqueRequestTableViewCell : TableViewCell<ResqueRequestItemData>
{
	/// <summary>
    /// キャラアイコン
    /// </summary>
    [SerializeField]
    private CharaIcon charaIcon;

	/// <summary>
	/// 救助依頼元テキスト
	/// </summary>
	[SerializeField]
	private Text requestPlayerText;

	/// <summary>
	/// 救助するボス名テキスト
	/// </summary>
	[SerializeField]
	private Text battleBossNameText;

    /// <summary>
    /// 救助するボスのレベルテキスト
    /// </summary>
    [SerializeField]
	private Text battleBossLevelText;

    /// <summary>
    /// 救助するボスの残体力テキスト
    /// </summary>
    [SerializeField]
	private Text battleBossVitalText;


	/// <summary>
	/// 救助してくれた人数テキスト
	/// </summary>
	[SerializeField]
	private Text battleParticipantText;

	/// <summary>
	/// 救助期限
	/// </summary>
	[SerializeField]
	private Text battleRemainTimeText;

	/// <summary>
	/// 救助戦闘中の表示
	/// </summary>
	[SerializeField]
	private GameObject battleNowObject;

	/// <summary>
	/// 体力マスクオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject gaugeMaskObject;

	/// <summary>
	/// 体力マスクの最大幅
	/// </summary>
	private float gaugeMaskFullWidth = -1f;

	public override void UpdateContent(ResqueRequestItemData itemData)
	{
		if (itemData != null)
		{	
			charaIcon.SetBookInfo(itemData.pawn, new CharaBookIconInfo {
				useRarity = false,
				useBookNo = false
			});
			requestPlayerText.text = string.Format("{0}さんからの依頼", itemData.playerName);
			battleBossNameText.text = itemData.bossName;
			battleBossLevelText.text = TextUtil.TextPink(itemData.bossLevel);
			battleBossVitalText.text = itemData.bossRemainVital.ToString();
			var maskSize = gaugeMaskObject.GetComponent<RectTransform> ().sizeDelta;
			// A value of -1 means the full width is not yet captured. It is read once from the
			// mask's layout size, because a later read would return a width already shrunk by a
			// previous row.
			if (gaugeMaskFullWidth < 0f)
			{
				gaugeMaskFullWidth = maskSize.x;
			}
            // Example: a full width of 200 and vitality 300 of 1200 give 200 × 0.25 = 50. The
            // division is done in float, so it is not truncated to zero.
            maskSize.x = gaugeMaskFullWidth * (float)(itemData.bossRemainVital / (float)itemData.bossMaxVital);
            gaugeMaskObject.GetComponent<RectTransform>().sizeDelta = maskSize;
			battleParticipantText.text = TextUtil.TextYellow(itemData.participant + "人");
			// The stored escape_at value is formatted by TimeUtil as time remaining from now.
			battleRemainTimeText.text = TextUtil.TextRed(TimeUtil.SecondsValueAfterDHMStringFromNow(itemData.battleRemainTime));
			battleNowObject.SetActive(itemData.battleNow);
		}
	}
}
