/*
 * Shows the result of sending a gift coupon. Init fills every text from
 * DataManager.FriendSendCouponResponse.result: the points received, the current rank with its
 * point total, and the points still needed for next month's rank. It also shows the boost panel
 * and its detail text when the result is boosted. The OK button plays a tap sound and pops the
 * GIFT canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;
using UnityEngine.UI;

public class GiftResult : CanvasBase {

    //上表示

    [SerializeField]
    private Text giftPointText;
    [SerializeField]
    private Text currentRankText;
    [SerializeField]
    private Text requirePointText;
    [SerializeField]
    private GameObject bonusTimeObject;

    protected override void Awake() {
        base.Awake();
    }

    public override void Init() {
        base.Init();

        InitDisplay();
    }

    void InitDisplay() {

        var result = DataManager.FriendSendCouponResponse.result;
        //プレイヤーが受け取ったギフトポイント
        giftPointText.text = TextUtil.TextBlue(result.gift_point);
        //現在のランク
        currentRankText.text = MakeCurrentRankText();
        //ランクアップに必要なポイント
        requirePointText.text = MakeRequireGiftPointText();
        
        // is_boosted must hold a value here; the panel is hidden when it is false.
        bonusTimeObject.SetActive(result.is_boosted.Value);
        
        if (result.is_boosted.Value) {
            // The detail text is looked up by name under the bonus panel, so it needs a child
            // called TextBonusDetail.
            GameObjectHelper.FindDeep(bonusTimeObject, "TextBonusDetail", false).GetComponent<Text>().text = MakeBonusContentText();
        }

    }

    string MakeCurrentRankText() {
        var data = DataManager.FriendSendCouponResponse.result.user_data;
        // The gift_rank string maps through GiftRankTypeDictonary to a rank enum, then through
        // GiftRankTypeResDictonary to its display name. The name and point total share one pink
        // span, as in "ランク：Name(120pt)".
        return "ランク：" + TextUtil.TextPink(Constants.GiftRankTypeResDictonary[Constants.GiftRankTypeDictonary[data.gift_rank]]  +"(" + data.gift_point + "pt)");
    }
    string MakeRequireGiftPointText() {
        var data = DataManager.FriendSendCouponResponse.result.user_data;

        int giftPoint = 0;
        // A missing gift_point or next_gift_point counts as 0.
        if (data.gift_point != null) {
            giftPoint = data.gift_point.Value;
        }
        int nextGiftPoint = 0;
        if (data.next_gift_point != null) {
            nextGiftPoint = data.next_gift_point.Value;
        }
        // With no next_gift_rank, the target rank is the key that maps to PLATINUM.
        string nextRank = Constants.GiftRankTypeDictonary.First(c => c.Value == Constants.PlayerRankNum.PLATINUM).Key;
        if (data.next_gift_rank != null) {
            nextRank = data.next_gift_rank;
        }
        // The gap is clamped at 0, so 750 of 1000 shows "あと250pt", while 1200 of 1000 shows
        // "あと0pt" rather than a negative number.
        return TextUtil.TextYellow("あと" + ComUtil.ClampMin(nextGiftPoint - giftPoint, 0) + "ptで翌月" + Constants.GiftRankTypeResDictonary[Constants.GiftRankTypeDictonary[nextRank]] + "ランク") ;
    }


    string MakeBonusContentText() {
        var data = DataManager.FriendSendCouponResponse.result.user_data;

        // Fixed multipliers; no response data goes into this text.
        return "クエストの獲得経験値＆\n獲得ゴールド" + TextUtil.TextYellow("1.5倍") + "!" + "\nマルチプレイ獲得貢献度" + TextUtil.TextYellow("1.2倍") + "!";
    }
    // Use this for initialization
    protected override void Start () {
        base.Start();
	
	}
	
	// Update is called once per frame
	protected override void Update () {
        base.Update();
	
	}
	public void OnTappedOkButton() {
        SoundManager.PlaySE(SeNum.UI_TAP);
        // Without a navigation script the tap only plays the sound.
        if(navigationScript != null) {
            navigationScript.PopCanvas(Navigation.CanvasNum.GIFT);
        }
    }
}
