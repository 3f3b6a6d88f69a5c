/*
 * Shows the player's end-of-quest reward panel: gold and experience count up in turn, a gauge
 * fills toward the next rank, and a rank-up window lists stat gains. Awake reads the
 * quest-complete response once into per-rank widths, thresholds and stat deltas. The slide-in
 * callback then chains the gold tween, a one-second wait, the experience tween and the rank-up
 * slide through iTween completion callbacks. The rank field is shared state: CountUpExperience
 * advances it as thresholds are crossed, and IsRankUp, IsMaxRank and NextExperience all read it.
 * CancelAnimation stops the running tweens and EndAllAnimation jumps every stage to its final
 * state, with EndLastAnimation closing both paths.
 */
using System.Collections.Generic;
using StansAssets.Animation;
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;

/**
 *
 *  ResultPlayerExperience - プレイヤー経験値画面のクラス.
 * 
 */
public class ResultPlayerExperience : CanvasResultBase
{
    // ゲージ横幅
    private const float EXPERIENCE_GAUGE_WIDTH = 410.0f;

    [SerializeField]
    GameObject resultExperience; // 経験値

    [SerializeField]
    Text goldHeader;

    [SerializeField]
    Text gold;

    [SerializeField]
    Text experienceHeader;

    [SerializeField]
    Text experience;

    [SerializeField]
    GameObject gauge;

    [SerializeField]
    Image rankUpTitle;

    [SerializeField]
    Image rankUpWindow;

    private int gotGold; // 獲得ゴールド
    private int gotExperience; // 獲得経験値

    /// <summary>
    /// Index into nextExperiences and matrix; starts at 0 and counts the ranks gained while the
    /// experience counts up, so any value above 0 means a rank-up.
    /// </summary>
    private int rank;
    /// <summary>
    /// The gauge fill is drawn by setting this mask's width between 0 and EXPERIENCE_GAUGE_WIDTH.
    /// </summary>
    private RectTransform maskTransform;
    private Text gaugeText;

    /// <summary>
    /// Width of each rank in experience points, one entry fewer than matrix; a 0 entry marks the
    /// maximum rank.
    /// </summary>
    private List<int> nextExperiences = new List<int>(); // 次の経験値

    /// <summary>
    /// Experience held before the battle; counted values are added to it to find the position
    /// against the matrix thresholds.
    /// </summary>
    private int totalExperience; // 経験値
    private int extendedVital; // 伸びた体力
    private int extendedCost; // 伸びたコスト
    private int extendedFriend; // 伸びたフレ数

    /// <summary>
    /// True while the rank-up title scale tween runs, so CancelAnimation knows it must stop it.
    /// </summary>
    private bool scaleAnimating;
    /// <summary>
    /// Cumulative experience threshold for each rank, index-aligned with nextExperiences.
    /// </summary>
    private List<GiftQuestComplete_Player_Matrix> matrix = new List<GiftQuestComplete_Player_Matrix>();

    protected override void Awake() {
        base.Awake();
        scaleAnimating = false;
        //クエストデータ取得
        if(DataManager.PlayQuestFindAllQuestWithPlayStatusResponse != null) {
            GameObjectHelper.FindGameObject(resultExperience, "TextQuestName").GetComponent<Text>().text = DataManager.SelectQuestData.data.name;
        }
        //経験値ゲージデータ
        maskTransform = GameObjectHelper.FindDeep(gauge, "ImageGaugeMask").GetComponent<Image>().GetComponent(typeof(RectTransform)) as RectTransform;
        // The mask is emptied before SetUpQuestCompleteData runs, so the gauge starts empty when
        // that method sets no width.
        maskTransform.sizeDelta = new Vector2(0, maskTransform.sizeDelta.y);
        gaugeText = GameObjectHelper.FindDeep(gauge, "TextValue").GetComponent<Text>();
        SetUpQuestCompleteData();

        rootObject.SetActive(false);
    }

    //報酬データ処理
    private void SetUpQuestCompleteData() {
        // Both the response and its player experience block must be present; otherwise the fixed
        // values in the else branch are used.
        if(DataManager.QuestCompleteResponse != null && DataManager.QuestCompleteResponse.result.experience.player != null) {
            gotGold = (int)DataManager.QuestCompleteResponse.result.gold;
            var experience_data = DataManager.QuestCompleteResponse.result.experience.player;
            var before_experience = (int)experience_data.experience.before;
            var after_experience = (int)experience_data.experience.after;
            gotExperience = after_experience - before_experience;

            //レベルごでのポイントデータ
            for(int i=0;i<experience_data.matrix.Count - 1;i++) {
                nextExperiences.Add(ComUtil.ClampMin(experience_data.matrix[i + 1].experience.Value - experience_data.matrix[i].experience.Value, 0)); // 次に必要な経験値
            }
            // Progress inside the starting rank: a before value of 1200 with first threshold 1000
            // gives 200.
            var totalAddExperience = (int)before_experience - (int)experience_data.matrix[0].experience;
            totalExperience = (int)before_experience;
            matrix = experience_data.matrix;

            // ゲージUI反映
            gaugeText.text = "@" + NextExperience(totalAddExperience).ToString();
            float rate = 0;
            // The guard skips the division when the starting rank has no width, leaving the gauge
            // empty; in the example the rate is 200 / 500 = 0.4, a 164-unit fill.
            if(NextExperience(0) > 0) {
                rate = (float)totalAddExperience / (float)NextExperience(0);
            }
            maskTransform.sizeDelta = new Vector2(EXPERIENCE_GAUGE_WIDTH * rate, maskTransform.sizeDelta.y);
            // 成長内容取得
            if(experience_data.after != null && experience_data.before != null) {
                // スタミナ増加
                var vital_delta = (experience_data.after.stamina_max != null && experience_data.before.stamina_max != null) ? (int)experience_data.after.stamina_max - (int)experience_data.before.stamina_max : 0;
                // Only growth is kept; a drop or an unchanged value leaves the field at 0, which
                // later hides that row in SetRankUpValue.
                if(vital_delta > 0) {
                    extendedVital = vital_delta;
                }

                // コスト増加
                var cost_delta = (experience_data.after.capacity_cost != null && experience_data.before.capacity_cost != null) ? (int)experience_data.after.capacity_cost - (int)experience_data.before.capacity_cost : 0;
                if(cost_delta > 0) {
                    extendedCost = cost_delta;
                }

                // フレンド増加
                var friend_delta = (experience_data.after.capacity_friend != null && experience_data.before.capacity_friend != null) ? (int)experience_data.after.capacity_friend - (int)experience_data.before.capacity_friend : 0;
                if(friend_delta > 0) {
                    extendedFriend = friend_delta;
                }
            }
        } else { // レスポンスnull
            // With no response, fixed values fill every field the animation reads, including a
            // three-entry matrix with matching widths, so the count-up and rank-up path can run;
            // the gauge is not set here.
            Debug.Log("debug gold"); // デバック用
            gotGold = 1234;
            Debug.Log("debug experience"); // デバック用
            gotExperience = 2345;
            matrix.Add(new GiftQuestComplete_Player_Matrix { rank = 1, experience = 2345 });
            matrix.Add(new GiftQuestComplete_Player_Matrix { rank = 2, experience = 2345 * 2 });
            matrix.Add(new GiftQuestComplete_Player_Matrix { rank = 3, experience = 2345 * 2 + 3456 });
            nextExperiences.Add(2345);
            nextExperiences.Add(3456);
            totalExperience = 2345;
            extendedVital = extendedCost = extendedFriend = 1;
        }
    }

    //アニメーション中断
    public override void CancelAnimation() {
        // The title scale tween runs only after the first rank-up, so it is stopped only when the
        // flag says it is active; the value tween covers whichever count-up is running.
        if(scaleAnimating) {
            iTween.Stop(rankUpTitle.gameObject, "scale");
        }
        iTween.Stop(gameObject, "value");
        EndAllAnimation();
    }

    //animation callback
    protected override void CompleteSlideInHandler() {
        // Starts the chain: gold counts from 0 to gotGold with CountUpGold on each update, then
        // CompleteCountGoldHandler starts the experience stage.
        gold.gameObject.SetActive(true);
        goldHeader.gameObject.SetActive(true);
        gold.text = ptText("0");
        isMovementAnimating = false;

        //iTweenStart
        iTween.ValueTo(gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, 0, Constants.ITWEEN_PARAM_TO, (int)gotGold, Constants.ITWEEN_PARAM_TIME, 1d * ((int)gotGold / DenominatorCount((int)gotGold)), Constants.ITWEEN_PARAM_ON_UPDATE, "CountUpGold", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject, Constants.ITWEEN_PARAM_ON_COMPLETE, "CompleteCountGoldHandler", Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
    }

    //count up gold end handler
    protected void CompleteCountGoldHandler() {
        // After a one-second pause the experience stage begins; the IsAnimating check lets a
        // cancel made during the wait skip this stage, since EndAllAnimation has already drawn the
        // final state.
        CoroutineCommon.CallWaitForSeconds(1.0f, () => {
            if(!IsAnimating) {
                return;
            }

            //経験値エリアを表示(アニメーション開始)
            experience.gameObject.SetActive(true);
            experienceHeader.gameObject.SetActive(true);
            gauge.SetActive(true);

            experience.text = ptText("0");
            // Same duration rule as gold; each update passes the counted value to
            // CountUpExperience and completion goes to CompleteCountExperienceHandler.
            iTween.ValueTo(gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, 0, Constants.ITWEEN_PARAM_TO, (int)gotExperience, Constants.ITWEEN_PARAM_TIME, 1d * ((int)gotExperience / DenominatorCount((int)gotExperience)), Constants.ITWEEN_PARAM_ON_UPDATE, "CountUpExperience", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject, Constants.ITWEEN_PARAM_ON_COMPLETE, "CompleteCountExperienceHandler", Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
        });
    }

    //count up experience end handler
    protected void CompleteCountExperienceHandler() {
        if(!IsAnimating) {
            return;
        }

        //レアップの場合
        if(IsRankUp()) {
            SoundManager.PlaySE(SeNum.PLAYER_RANK_UP);
            rankUpWindow.gameObject.SetActive(true);
            SetRankUpValue();
            isMovementAnimating = true; // これはランクアップ演出が走っていたらアニメ加算出来ないようにフラグをいれてます
            iTween.MoveFrom(rankUpWindow.gameObject, iTween.Hash(new object[] { "x", 350f, "time", Constants.ANIMATION_TIME, "isLocal", true, Constants.ITWEEN_PARAM_ON_COMPLETE, "EndLastAnimation", Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject }));
            return;
        }

        //演出終了
        EndLastAnimation();
    }

    //アニメーション手動終了(金)
    private void EndGoldAnimation() {
        goldHeader.gameObject.SetActive(true);
        gold.gameObject.SetActive(true);
        CountUpGold((int)gotGold);
    }

    //アニメーション手動終了(経験値)
    private void EndExperienceAnimation() {
        experienceHeader.gameObject.SetActive(true);
        experience.gameObject.SetActive(true);
        gauge.SetActive(true);
        // Jumps to the last width index, so EndRankUpAnimation afterwards treats the result as a
        // rank-up whenever nextExperiences has two or more entries.
        rank = nextExperiences.Count - 1;
        CompleteExperience();
    }

    //アニメーション手動終了(ランクアップ)
    private void EndRankUpAnimation() {
        if(IsRankUp()) {
            rankUpTitle.gameObject.SetActive(true);
            rankUpWindow.gameObject.SetActive(true);
            SetRankUpValue();
            // The title is set straight to full scale because its scale tween may have been
            // stopped part way.
            rankUpTitle.gameObject.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    //アニメーション手動終了(すべて)
    private void EndAllAnimation() {
        // Order matters: EndExperienceAnimation sets rank, which EndRankUpAnimation reads.
        EndGoldAnimation();
        EndExperienceAnimation();
        EndRankUpAnimation();
        EndLastAnimation();
    }

    //**プレイヤー経験値アニメーション終了処理
    private void EndLastAnimation() {
        isMovementAnimating = false;
        isAnimating = false;

        //tutorialの場合
        if(DataManager.IsTutorial && DataManager.TutorialNum == Constants.TutorialNum.STAGE_1) {
            // In the first tutorial stage the tutorial modal opens one animation time after the
            // panel finishes, on both the normal and the cancelled path.
            CoroutineCommon.CallWaitForSeconds(Constants.ANIMATION_TIME, () => {
                ModalTutorial.ShowBattle1_13();
            });
        }
    }

    //Gold アニメーション処理
    protected void CountUpGold(int value) {
        gold.text = ptText(value.ToString());
    }

    //Experience アニメーション処理
    protected void CountUpExperience(int value) {
        experience.text = ptText(value.ToString());
        // value is the experience counted so far; this is what is still needed to reach
        // matrix[rank + 1], floored at 0. With thresholds 1000/1500/2300 and totalExperience 1200,
        // a value of 150 leaves 150 needed.
        int getAddExperience = ComUtil.ClampMin((int)matrix[rank + 1].experience - (totalExperience + value), 0);
        gaugeText.text = "@" + (getAddExperience).ToString();
        float rate = 0;
        if(NextExperience(0) > 0) {
            // rate is the filled share of the current rank: (500 − 150) / 500 = 0.7 in that
            // example.
            rate = (float)NextExperience(getAddExperience) / (float)NextExperience(0);
        }
        //アニメーション終了前にゲージが満たされた場合
        if(!IsMaxRank() && getAddExperience <= 0 && rate >= 1) {
            rank++;
            rate = 0;
            gaugeText.text = "@" + NextExperience(0).ToString();
            // The title pops in only on the first rank-up; later ones just reset the gauge.
            if(rank == 1) {
                rankUpTitle.gameObject.SetActive(true);
                scaleAnimating = true;
                iTween.ScaleFrom(rankUpTitle.gameObject, iTween.Hash(Constants.ITWEEN_PARAM_X, 0.0f, Constants.ITWEEN_PARAM_Y, 0.0f, Constants.ITWEEN_PARAM_TIME, Constants.ANIMATION_TIME, Constants.ITWEEN_PARAM_ON_COMPLETE, "CompleteScaleHandler", Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
            }
        }
        maskTransform.sizeDelta = new Vector2(EXPERIENCE_GAUGE_WIDTH * rate, maskTransform.sizeDelta.y);
    }

    //ScaleAnimation callback
    protected void CompleteScaleHandler() {
        scaleAnimating = false;
    }

    //Increse experience
    protected void CompleteExperience() {
        // Final state for a skipped count: the text shows the full gain and the gauge shows the
        // remainder below the last threshold.
        experience.text = ptText(gotExperience.ToString());
        int getAddExperience;
        if(DataManager.QuestCompleteResponse != null) {
            var player_data = DataManager.QuestCompleteResponse.result.experience.player;
            // With a response, the remainder is the last threshold minus the after value.
            getAddExperience = ComUtil.ClampMin((int)player_data.matrix[player_data.matrix.Count-1].experience - (int)player_data.after.experience, 0);
        } else {
            // Without one, it is rebuilt from the gain plus the starting total: 8146 − (2345 +
            // 2345) = 3456, which with rank 1 and width 3456 gives a rate of 0.
            getAddExperience = ComUtil.ClampMin((int)matrix[matrix.Count-1].experience - (gotExperience + totalExperience), 0);
        }
        gaugeText.text = "@" + (getAddExperience).ToString();
        float rate = 0;
        if(NextExperience(0) > 0) {
            rate = (float)NextExperience(getAddExperience) / (float)NextExperience(0);
        }
        maskTransform.sizeDelta = new Vector2(EXPERIENCE_GAUGE_WIDTH * rate, maskTransform.sizeDelta.y);
    }

    //帯にランクアップ情報を設定する
    private void SetRankUpValue() {
        // スタミナ
        if(extendedVital > 0) {
            // Each stat row either shows its increase or has its whole group hidden when the
            // increase is 0; the same pattern repeats for the cost and friend rows.
            GameObjectHelper.FindDeep(rankUpWindow.transform, "TextVitalityLimit").GetComponent<Text>().text = ptText(extendedVital.ToString()) + " 増加!";
        } else {
            GameObjectHelper.FindDeep(rankUpWindow.transform, "VitalityLimitGroup").SetActive(false);
        }

        // コスト
        if(extendedCost > 0) {
            GameObjectHelper.FindDeep(rankUpWindow.transform, "TextCostLimit").GetComponent<Text>().text = ptText(extendedCost.ToString()) + " 増加!";
        } else {
            GameObjectHelper.FindDeep(rankUpWindow.transform, "CostLimitGroup").SetActive(false);
        }
        
        // フレ数
        if(extendedFriend > 0) {
            GameObjectHelper.FindDeep(rankUpWindow.transform, "TextFriendLimit").GetComponent<Text>().text = ptText(extendedFriend.ToString()) + " 増加!";
        } else {
            GameObjectHelper.FindDeep(rankUpWindow.transform, "FriendLimitGroup").SetActive(false);
        }
    }

    //ランクアップの有無
    private bool IsRankUp() {
        return rank > 0;
    }

    //マックスランクの有無
    private bool IsMaxRank() {
        // A zero width, from equal thresholds or a clamped negative gap, means there is no further
        // rank.
        return nextExperiences[rank] == 0;
    }

    //必要経験値を返却
    private int NextExperience(int addExperience) {
        // Remaining width of the current rank after addExperience, floored at 0; NextExperience(0)
        // is the full width used as the rate denominator.
        return ComUtil.ClampMin(nextExperiences[rank] - addExperience, 0);
    }
}
