/*
 * Quest menu canvas that shows the banner area only when DataManager has event banner URLs and
 * advances the banner view every three seconds. Button and banner taps record the battle type in
 * DataManager and then open normal or event quest selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Quest : CanvasBase {

    [SerializeField]
    private QuestBannerScrollViewController scrollView;
    /// <summary>バナーオブジェクト</summary>
    [SerializeField]
    private GameObject bannerObject;

    override protected void Awake()
    {
        base.Awake();
        bannerObject.SetActive(DataManager.EventBannerUrlList.Count > 0);
    }

    override protected void Start ()
    {
        base.Start ();
        StartCoroutine(BannerAutoScroll());
    }

    override protected void Update ()
    {
        base.Update ();
    }

    public void OnClickNormalQuestButton()
    {
        SoundManager.PlaySE(SeNum.UI_TAP);
        // BattleType is written before the navigation call, so it is already set when the next
        // screen opens.
        DataManager.BattleType = Constants.BattleNum.NORMAL;
        navigationScript.OnTappedButtonSelectNormalQuest();
    }

    public void OnClickEventQuestButton()
    {
        SoundManager.PlaySE(SeNum.UI_TAP);
        DataManager.BattleType = Constants.BattleNum.EVENT;
        navigationScript.OnTappedButtonSelectEventQuest();
    }

    public void OnTappedBanner()
    {
        SoundManager.PlaySE(SeNum.UI_TAP);
        // A banner tap takes the same path as the event quest button.
        DataManager.BattleType = Constants.BattleNum.EVENT;
        navigationScript.OnTappedButtonSelectEventQuest();
    }

    /// <summary>
    /// バナーの自動スクロール処理
    /// </summary>
    /// <returns>The auto scroll.</returns>
    public IEnumerator BannerAutoScroll()
    {
        // Runs as long as Unity keeps the coroutine alive; coroutines started with StartCoroutine
        // stop when the object is destroyed or deactivated.
        while (true) {
            yield return new WaitForSeconds(3f);
            scrollView.AutoScroll();
        }
    }

    public void OnClickLeftArrowButton()
    {
        // The left arrow passes 1 to PageMove and the right arrow passes -1.
        scrollView.PageMove(1);
    }

    public void OnClickRightArrowButton()
    {
        scrollView.PageMove(-1);
    }
}
