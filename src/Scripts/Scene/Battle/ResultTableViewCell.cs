/*
 * Draws one character row of the battle result list: icon, level, limit-break percentage and an
 * experience gauge. UpdateContent turns the row's cumulative thresholds into per-level widths. It
 * then either draws the final state, or draws the starting state and optionally runs an iTween
 * count-up that fills the gauge and raises the level at each threshold. rank indexes the widths,
 * and level follows it during the count. When the count ends, or the row starts at the maximum
 * level, the final limit is shown and the parent table is told this row is done.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using StansAssets.Animation;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;

/// キャラ ///
public class ResultTableViewCell : TableViewCell<ResultItemData> {
    //ゲージ横幅
    private const float EXPERIENCE_GAUGE_WIDTH = 410.0f;

    [SerializeField]
    CharaIcon chara;

    [SerializeField]
    Text levelText;

    [SerializeField]
    GameObject gauge;

    [SerializeField]
    Text limitText;

    [SerializeField]
    Image levelUpWindow;

    /// <summary>
    /// Per-level widths derived from the cumulative thresholds in matrix; they are not clamped, so
    /// NextExperience can go negative.
    /// </summary>
    List<int> nextExperiences = new List<int>();
    List<int> matrix = new List<int>();
    private RectTransform maskTransform;
    private Text gaugeText;
    private int totalExperience;
    private int gotExperience;
    /// <summary>
    /// Index into nextExperiences; reset to 0 on each UpdateContent and raised at each threshold
    /// crossed.
    /// </summary>
    private int rank;
    private int maxLevel = 99;
    private int level;
    /// <summary>
    /// Final limit value in tenths of a percent, shown when the count-up ends.
    /// </summary>
    private int toLimit;
    private ResultTableViewController parentTable;
    
    public override void UpdateContent(ResultItemData itemData) {
        if(itemData != null) {
            // バトルデータ
            if(itemData.charaInfo != null) {
                // キャラ
                chara.SetInfo(itemData.charaInfo, new CharaIconInfo { useRarity = false, useNew = false, useFavorite = false, usePartyCheck = false, useFavoriteCheck = false, useCostCheck = false });
            }

            //キャラ最大レベル
            maxLevel = itemData.maxLevel;

            //ResultTableViewController
            if(itemData.tableViewController != null) {
                parentTable = itemData.tableViewController;
            }

            //次の経験値
            nextExperiences.Clear();
            // The widths are rebuilt from scratch for each item; matrix is replaced only when
            // there are at least two thresholds, otherwise it keeps its earlier contents.
            rank = 0;
            if(itemData.matrixExperience.Count > 1) {
                for(var i=0;i<itemData.matrixExperience.Count-1;i++) {
                    nextExperiences.Add(itemData.matrixExperience[i+1] - itemData.matrixExperience[i]);
                }
                matrix = itemData.matrixExperience;
            }

            //結果画面アニメーション制御
            if(itemData.after) { //アニメーション終了後のゲージ
                // after selects the finished look; otherwise anim decides whether the count-up
                // runs over the starting look.
                SetUpAfterData(itemData);
            } else {
                SetUpBeforeData(itemData);
                if(itemData.anim) { //アニメーション開始
                    if(level == maxLevel) { // 最大レベルは何も起こらないようにする
                        // A row already at the maximum level skips the tween but still reports
                        // completion, so the table is not left waiting on it.
                        EndCountUpHandler();
                        return;
                    }
                    Debug.Log("debug animation START");
                    StartCountUpAnimation();
                }
            }
        }
    }

    //アニメーション前のデータ設定
    private void SetUpBeforeData(ResultItemData itemData) {
        levelUpWindow.gameObject.SetActive(false);
        level = itemData.fromLevel;
        levelText.text = ":" + itemData.fromLevel;
        // Limits are stored in tenths of a percent: 1234 shows as 123.4%.
        limitText.text = TextUtil.TextYellow((int)itemData.fromLimit / 10 + "." + itemData.fromLimit % 10 + "%");
        toLimit = itemData.toLimit;

        // Must run before any gauge write, since it looks up maskTransform and gaugeText and
        // empties the gauge.
        SetUpGaugeData();
        if(itemData.matrixExperience.Count > 1) {
            totalExperience = itemData.totalExperience;
            gotExperience = itemData.experience;
            //最大に達している場合は数値を表示しない
            if(level == maxLevel) {
                gaugeText.text = "@0";
                maskTransform.sizeDelta = new Vector2(EXPERIENCE_GAUGE_WIDTH, maskTransform.sizeDelta.y);
                levelText.text = ":@";
            } else {
                //数値反映
                var value = itemData.matrixExperience[1] - itemData.totalExperience; // next幅(余り？)
                gaugeText.text = "@" + value;
                float rate = (float)NextExperience(value) / (float)NextExperience(0);
                maskTransform.sizeDelta = new Vector2(EXPERIENCE_GAUGE_WIDTH * rate, maskTransform.sizeDelta.y);
            }
        } else { //matrixExperienceの値が悪い場合
            //Error用表示
            gaugeText.text = "@000000";
        }
    }

    //アニメーション後のデータ設定
    private void SetUpAfterData(ResultItemData itemData) {
        //レベル
        if(itemData.fromLevel < itemData.toLevel) {
            levelUpWindow.gameObject.SetActive(true);
            levelText.text = ":<color=#ff4488>" + itemData.toLevel + "</color>";
        } else {
            levelUpWindow.gameObject.SetActive(false);
            levelText.text = ":" + itemData.toLevel;
        }
        level = itemData.toLevel;

        //限界突破
        limitText.text = TextUtil.TextYellow((int)itemData.toLimit / 10 + "." + (int)itemData.toLimit % 10 + "%");
        toLimit = itemData.toLimit;

        SetUpGaugeData();
        // A non-empty width list means the item had at least two thresholds, the same test
        // SetUpBeforeData makes on the matrix.
        if(nextExperiences.Count != 0) {
            totalExperience = itemData.totalExperience;
            gotExperience = itemData.experience;
            var totalExperienceAfterBattle = (int)itemData.totalExperience + (int)itemData.experience;
            //最大に達している場合は数値を表示しない
            if(level == maxLevel) {
                gaugeText.text = "@0";
                maskTransform.sizeDelta = new Vector2(EXPERIENCE_GAUGE_WIDTH, maskTransform.sizeDelta.y);
                levelText.text = ":@";
            } else {
                //数値反映
                var value = itemData.matrixExperience[itemData.matrixExperience.Count -1] - totalExperienceAfterBattle; // next幅(余り？)
                gaugeText.text = "@" + value;
                var lastWidth = nextExperiences[nextExperiences.Count - 1];
                float rate = (float)(lastWidth - value) / (float)lastWidth;
                maskTransform.sizeDelta = new Vector2(EXPERIENCE_GAUGE_WIDTH * rate, maskTransform.sizeDelta.y);
            }
        } else {
            gaugeText.text = "@000000";
        }
    }

    //ゲージUIの設定
    private void SetUpGaugeData() {
        maskTransform = GameObjectHelper.FindDeep(gauge, "ImageGaugeMask").GetComponent<Image>().GetComponent(typeof(RectTransform)) as RectTransform;
        maskTransform.sizeDelta = new Vector2(0, maskTransform.sizeDelta.y);
        gaugeText = GameObjectHelper.FindDeep(gauge, "TextValue").GetComponent<Text>();
    }

    //アニメーション開始
    private void StartCountUpAnimation() {
        // Needs parentTable for the duration, which is the gain divided by DenominatorCount in
        // integer arithmetic; updates go to CountUpExperience and completion goes to
        // EndCountUpHandler.
        iTween.ValueTo(gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, 0, Constants.ITWEEN_PARAM_TO, (int)gotExperience, Constants.ITWEEN_PARAM_TIME, 1d * ((int)gotExperience / parentTable.DenominatorCount((int)gotExperience)), Constants.ITWEEN_PARAM_ON_UPDATE, "CountUpExperience", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject, Constants.ITWEEN_PARAM_ON_COMPLETE, "EndCountUpHandler", Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
    }

    //アニメーション処理
    private void CountUpExperience(int value) {
        // The counted value is added to the starting total and measured against the next threshold
        // for the current rank.
        var getAddExperience = (int)matrix[rank + 1] - (totalExperience + value);
        gaugeText.text = "@" + (getAddExperience).ToString();
        float rate = (float)NextExperience(getAddExperience) / (float)NextExperience(0);
        // Crossing a threshold raises rank and level by one per update, then restarts the gauge at
        // 0 with the next width and a pink level.
        if(getAddExperience <= 0 && rate >= 1) {
            rank++;
            level++;
            if(level == maxLevel) { // 最大レベルは何も起こらないようにする
                // Reaching the maximum level fills the gauge, stops the tween and reports
                // completion directly.
                rate = 1;
                gaugeText.text = "@0";
                levelText.text = ":@";
                iTween.Stop(gameObject, "value");
                EndCountUpHandler();
            } else {
                rate = 0;
                gaugeText.text = "@" + NextExperience(0).ToString();
                levelText.text = ":<color=#ff4488>" + level + "</color>";
            }
            // The level-up badge scales in only on the first level gained.
            if(rank == 1) {
                levelUpWindow.gameObject.SetActive(true);
                iTween.ScaleFrom(levelUpWindow.gameObject, iTween.Hash(Constants.ITWEEN_PARAM_X, 0.0f, Constants.ITWEEN_PARAM_Y, 0.0f, Constants.ITWEEN_PARAM_TIME, Constants.ANIMATION_TIME));
            }
        }
        maskTransform.sizeDelta = new Vector2(EXPERIENCE_GAUGE_WIDTH * rate, maskTransform.sizeDelta.y);
    }

    //アニメーション終了後に呼ばれる
    private void EndCountUpHandler() {
        limitText.text = TextUtil.TextYellow((int)toLimit / 10 + "." + (int)toLimit % 10 + "%");
        if(parentTable != null) {
            // DataIndex tells the table which row finished.
            parentTable.CompleteCellAnimation(DataIndex);
        }
    }

    //必要経験値
    private int NextExperience(int addExperience) {
        // Width of the current level minus addExperience; NextExperience(0) is the full width.
        return nextExperiences[rank] - addExperience;
    }
}
