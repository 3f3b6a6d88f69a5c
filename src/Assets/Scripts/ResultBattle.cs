/*
 * Drives the result screen after a multiplayer boss battle. Awake reads boss name, level, damage
 * and contribution from DataManager, using fixed fallback values when the battle-end response is
 * missing, and loads contribution and clear bonuses into the in-battle or the clear reward table.
 * After the slide-in, timed waits and iTween completion callbacks chain the steps: name and level
 * slide in, damage then contribution count up, then the boss window and/or total result slide in,
 * and the last handler clears the animation flags. CancelAnimation stops the count-ups and writes
 * the final state through EndAllAnimation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using StansAssets.Animation;
using Dorroto.PriveFenClient.Sdk.Model;
using static Dorroto.PriveFenClient.Sdk.Net.Message;

public class ResultBattle : CanvasResultBase {

    [SerializeField]
    protected Text bossName;
    [SerializeField]
    protected Text levelHeader;
    [SerializeField]
    protected Text level;
    [SerializeField]
    protected Text damageHeader;
    [SerializeField]
    protected Text damage;
    [SerializeField]
    protected Text contributionHeader;
    [SerializeField]
    protected Text contribution;
    [SerializeField]
    protected ResultBattleTableViewController tableViewInBattle;
    [SerializeField]
    protected ResultBattleTableViewController tableViewClear;
    [SerializeField]
    protected GameObject battleWindow;
    [SerializeField]
    protected Image endLine;
    [SerializeField]
    protected GameObject totalResult;
    [SerializeField]
    protected Text totalContribution;
    [SerializeField]
    protected Text currentRank;
    
    // ヘッダー
    private static String CONTRIBUTION_BONUS_HEAD = "contributions";
	private static String CLEAR_BONUS_HEAD = "attack";
    
    // ボスレベル
    private int bossLevel;
    
    // 攻撃ポイント
    private int attackPoint;
    
    // 獲得した貢献度
    private int gotContribution;
	
	protected override void Awake()
	{
		base.Awake();
        
        // Boss name and level need both the lookup and the encounter responses; when either is
        // missing they keep their scene text and bossLevel stays 0, which the boss window later
        // shows.
        if (DataManager.MultiplayLookupResponse != null && DataManager.Encounter != null) {
            bossName.text = DataManager.MultiplayLookupResponse.result.pawn.data.name;
            
            level.text = TextUtil.TextPink(DataManager.Encounter.data.enemy.level);
            bossLevel = (int)DataManager.Encounter.data.enemy.level;
        }
        // DebugCode
        else {
            Debug.Log("debug boss");
        }
        
        if (DataManager.MultiplayBattleEndResponse != null) {
            // These two values are the targets of the count-ups and the final values written when
            // the animation is cancelled.
            attackPoint = (int)DataManager.MultiplayBattleEndResponse.result.battle_result.attack_damage;
            gotContribution = (int)DataManager.MultiplayBattleEndResponse.result.battle_result.contribution;
        }
        // Debugcode
        else {
            Debug.Log("debug point");
            attackPoint = 123456;
            gotContribution = 1234;
        }
        
        // 階層アーカイブボーナス設定
        if (ExistArchivedContributionBonus() || ExistClearBonus()) {  
            if (ExistArchivedContributionBonus()) {
                SetUpArchiveBonus();    
            }
            if (ExistClearBonus()) {
                SetUpClearReward();     
            }
        }
        
        rootObject.SetActive(false);
	}
	
	/// <summary>
	/// iTween.Stop with type "value" halts only ValueTo tweens, that is the two count-ups; the
	/// final state is then written directly by EndAllAnimation.
	/// </summary>
	public override void CancelAnimation()
	{
		iTween.Stop(gameObject, "value");
		EndAllAnimation();
	}
	
	/// <summary>
	/// The boss name slides in from a local x offset of 750, and 0.2 seconds later the level header
	/// and level follow. The header's tween names CompleteSlideHeaderHandler as its completion
	/// callback, which iTween invokes by name on this object, so renaming that method breaks the
	/// chain.
	/// </summary>
	protected override void CompleteSlideInHandler()
	{
        bossName.gameObject.SetActive(true);
        iTween.MoveFrom(bossName.gameObject, iTween.Hash("x", 750f, "time", Constants.ANIMATION_TIME, "isLocal", true));

        // 0.2秒後にデジャベする
        CoroutineCommon.CallWaitForSeconds(0.2f, () =>
        {
            // Each delayed step does nothing when IsAnimating is false by the time its wait ends,
            // so a step queued before a cancel does not replay its part.
            if (!IsAnimating) {
                return;
            }

            levelHeader.gameObject.SetActive(true);
            level.gameObject.SetActive(true);
            iTween.MoveFrom(levelHeader.gameObject, iTween.Hash("x", 750f, "time", Constants.ANIMATION_TIME, "isLocal", true, "oncomplete", "CompleteSlideHeaderHandler", "oncompletetarget", gameObject));
            iTween.MoveFrom(level.gameObject, iTween.Hash("x", 750f, "time", Constants.ANIMATION_TIME, "isLocal", true));
        });
	}
    
    // タップ可能状態になったらコールするハンドラ⓵
    protected void CompleteSlideHeaderHandler()
    {
        // 1秒後にデジャベする
        CoroutineCommon.CallWaitForSeconds(1.0f, () =>
        {
            if (!IsAnimating) {
                return;
            }

            damageHeader.gameObject.SetActive(true);
            damage.gameObject.SetActive(true);
            // The label starts at 0, then iTween calls CountUpDamage with each value from 0 to
            // attackPoint over attackPoint divided by DenominatorCount(attackPoint), and
            // CompleteCountDamageHandler continues the chain on completion.
            damage.text = ptText("0");
            isMovementAnimating = false;

            // 攻撃ポイントのカウントアップ
            iTween.ValueTo(gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 0,
                Constants.ITWEEN_PARAM_TO, attackPoint,
                Constants.ITWEEN_PARAM_TIME, (1.0 * (attackPoint / DenominatorCount (attackPoint))),
                Constants.ITWEEN_PARAM_ON_UPDATE, "CountUpDamage",
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "CompleteCountDamageHandler",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
                ));
        });
    }
    
    // タップ可能状態になったらコールするハンドラ②
    protected void CompleteCountDamageHandler() {
        
        // 一秒後にデジャベする
        CoroutineCommon.CallWaitForSeconds(1.0f, () =>
        {
            if (!IsAnimating) {
                return;
            }

            contributionHeader.gameObject.SetActive(true);
            contribution.gameObject.SetActive(true);
            // Same pattern as the damage count-up, from 0 to gotContribution, ending in
            // CompleteCountContributionHandler.
            contribution.text = ptText("0");
            
            // 貢献度カウントアップ
            iTween.ValueTo(gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 0, 
                Constants.ITWEEN_PARAM_TO, gotContribution, 
                Constants.ITWEEN_PARAM_TIME, (1.0 * (gotContribution / DenominatorCount(gotContribution))),
                Constants.ITWEEN_PARAM_ON_UPDATE, "CountUpContribution", 
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject, 
                Constants.ITWEEN_PARAM_ON_COMPLETE, "CompleteCountContributionHandler",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject)); 
        });
    }
    
    // タップ可能状態になったらコールするハンドラ③
    protected void CompleteCountContributionHandler() {
        // 一秒後にデジャベする
        CoroutineCommon.CallWaitForSeconds(1.0f, () =>
        {
            // With a contribution bonus, an ongoing battle shows the in-battle table plus the boss
            // window and a cleared boss shows the clear table plus the total result. Without one,
            // an ongoing battle shows only the boss window, and a cleared boss shows the clear
            // table if a clear bonus exists, otherwise just the end line, before the total result.
            // The boss window reaches the total result through CompleteSlideBossWindowHandler.
            if (!IsAnimating) {
                return;
            }

            //////////////////////////////
            // アーカイブ貢献度ボーナスがある場合
            //////////////////////////////
            if (ExistArchivedContributionBonus()) {
                // 戦闘中の場合
                if (IsBattle()) {
                    DisplayTableViewInBattle();
                    SetUpBossWindow();
                    ShowBossWindow();
                }
                // クリア後の場合
                else {
                    DisplayTableViewClear();
                    ShowTotalResult();
                }
            }
            //////////////////////////////
            // アーカイブ貢献度ボーナスがない場合 
            //////////////////////////////
            else {
                // 戦闘中の場合
                if (IsBattle()) {
                    SetUpBossWindow();
                    ShowBossWindow();
                }
                // クリア後の場合
                else {
                    // ボーナスがある場合
                    if (ExistClearBonus()) {
                        DisplayTableViewClear();
                        ShowTotalResult();
                    }
                    // ボーナスがない場合
                    else {
                        endLine.gameObject.SetActive(true);
                        ShowTotalResult();
                    }
                }
            }
        });
    }
    
    // タップ可能状態になるコールするハンドラ④
    protected void CompleteSlideBossWindowHandler() {
        // Called by name from the boss window's slide tween, so the total result slides in after
        // the boss window rather than alongside it.
        ShowTotalResult();
    }
    
    // タップ可能状態になるコールするハンドラ⑤
    protected void CompleteSlideTotalResultHandler() {
        EndLastAnimation();
    }
    
    private void EndDamageAnimation() {
        damageHeader.gameObject.SetActive(true);
        damage.gameObject.SetActive(true);
        
        // Writes the final value through the same method the count-up's update callback uses.
        CountUpDamage(attackPoint);
    }
    
    private void EndContributionPointAnimation() {
        contributionHeader.gameObject.SetActive(true);
        contribution.gameObject.SetActive(true);
        CountUpContribution(gotContribution);
    }
    
    private void EndArchivedContributionBonusAnimation() {
        if (IsBattle()) {
            DisplayTableViewInBattle();
            SetUpBossWindow();
        }
        else {
            DisplayTableViewClear();
        }
    }
    
    private void EndTotalResultAnimation() {
        totalResult.SetActive(true);
        // Same texts as ShowTotalResult, except that the contribution goes through
        // ComUtil.ClampMin with 0 before formatting, while ShowTotalResult formats the raw value.
        totalContribution.text = TextUtil.TextYellow(ComUtil.ClampMin(DataManager.RaidEventSummary.data.contribution.Value, 0));
        currentRank.text = TextUtil.TextPink(ComUtil.MakeRankingText(DataManager.RaidEventSummary.data.rank, DataManager.MultiplayLookupResponse.RankingMax));
    }
    
    /// <summary>
    /// Jumps to the finished screen in the same order as the animated chain: damage, contribution,
    /// then one of bonus tables, boss window or end line, then the total result and the flags. The
    /// else-if order reproduces the branch choices of CompleteCountContributionHandler without any
    /// slides.
    /// </summary>
    private void EndAllAnimation() {
        // ダメージアニメーション終了
        EndDamageAnimation();
            
        // 貢献度アニメーション終了
        EndContributionPointAnimation();
            
        if (ExistArchivedContributionBonus()) {
            // ボーナスのアニメーション終了
            EndArchivedContributionBonusAnimation();
        }
        else if (IsBattle()) {
            // ボスウィンドウアニメーション終了
            SetUpBossWindow();
        }
        else if (ExistClearBonus()) {  
            // クリアボーナスのアニメーション終了
            DisplayTableViewClear();
        }
        else {
            // 結果長アニメーション
            endLine.gameObject.SetActive(true);          
        }

        // 結果アニメーション終了
        EndTotalResultAnimation();
        
        // ラストアニメーション終了
        EndLastAnimation();
    }
    
    /// <summary>
    /// Clearing both flags marks the sequence finished, whether this is reached through the last
    /// slide or through a cancel.
    /// </summary>
    private void EndLastAnimation() {
        isMovementAnimating = false;
        isAnimating = false;
    }

    // ボスウィンドウ表示
    protected void ShowBossWindow() {
        // isMovementAnimating is set again for the slide and stays set until EndLastAnimation runs
        // after the total result has slid in.
        isMovementAnimating = true;
        iTween.MoveFrom(battleWindow, iTween.Hash("x", 750f, "time", Constants.ANIMATION_TIME, "isLocal", true, "oncomplete","CompleteSlideBossWindowHandler", "oncompletetarget",gameObject));
    }
    
    // トータルリザルト表示
    protected void ShowTotalResult() {
        // The panel is activated and filled before its slide starts, so it moves in already
        // showing the total contribution and rank.
        totalResult.SetActive(true);
        totalContribution.text = TextUtil.TextYellow(DataManager.RaidEventSummary.data.contribution.ToString());
        currentRank.text = TextUtil.TextPink(ComUtil.MakeRankingText(DataManager.RaidEventSummary.data.rank, DataManager.MultiplayLookupResponse.RankingMax));
        iTween.MoveFrom(totalResult, iTween.Hash("x", 750f, "time", Constants.ANIMATION_TIME, "isLocal", true, "oncomplete","CompleteSlideTotalResultHandler", "oncompletetarget",gameObject));
    }
    
    private void initBattleWindowButton()
    {
        // Buttons are found by a fixed hierarchy path. Each call adds a new subscription to both
        // buttons, and ThrottleFirst ignores clicks for BUTTON_DISABLE_TIME milliseconds after one
        // that gets through.
        UnityEngine.Transform buttonObject = base.transform.FindChild("Mask/RootObject/BattleGroup/ImageWindow/NowBattleGroup/ButtonRetry");
        UnityEngine.UI.Button retryButton = buttonObject.gameObject.GetComponent<UnityEngine.UI.Button>();
        retryButton.OnClickAsObservable()
        .ThrottleFirst(System.TimeSpan.FromMilliseconds (Constants.BUTTON_DISABLE_TIME))
        .Subscribe (_ => OnClickRetryButton());
        
        UnityEngine.Transform buttonObject2 = base.transform.FindChild("Mask/RootObject/BattleGroup/ImageWindow/NowBattleGroup/ButtonLog");
        UnityEngine.UI.Button logButton = buttonObject2.gameObject.GetComponent<UnityEngine.UI.Button>();
        logButton.OnClickAsObservable()
        .ThrottleFirst(System.TimeSpan.FromMilliseconds (Constants.BUTTON_DISABLE_TIME))
        .Subscribe (_ => OnClickLogButton());
    }
	
	public void OnClickRetryButton()
	{
		// The dialog shows the second and third bonus messages; the three choice buttons pass 0, 1
		// and 2 to the navigation script with false, and the positive button does nothing.
		DorrotoGiftMultiplayLookupResultData data = DataManager.MultiplayLookupResponse.result;		
		ModalBattleBPConfirmOptions options = new ModalBattleBPConfirmOptions()
		{
			bp2BounsText = data.raid_event.data.bonus.bp.two.message,
			bp3BounsText = data.raid_event.data.bonus.bp.three.message,
			
			bp1ButtonDelegate = () => { navigationScript.onTappedButtonBattleBPConfirm(0, false);},
			bp2ButtonDelegate = () => { navigationScript.onTappedButtonBattleBPConfirm(1, false);},
			bp3ButtonDelegate = () => { navigationScript.onTappedButtonBattleBPConfirm(2, false);},				
			positiveButtonDelegate = () => { }
		};         	
		ModalBattleBPConfirm.Show(options);		
	}
	
	public void OnClickLogButton()
	{
		// The log modal is opened with null once the request callback runs; the response passed to
		// the callback is not used.
		new Procedures(this, true).DorrotoGiftMultiplayBattleLogRequest((m) =>
		{
			ModalBattleLog.Show(null);
		});
	}

    // ダメージ数、カウント用
    protected void CountUpDamage(int value) {
        damage.text = ptText(value.ToString());
    }    
    
    // 貢献度数、カウント用
    protected void CountUpContribution(int value) {
        contribution.text = ptText(value.ToString());
    }
    
    /// <summary>
	/// 貢献度ボーナスを獲得しているのかを返すメソッド
	/// </summary>
	/// <returns>The contribution bonus.</returns>
	protected bool ExistArchivedContributionBonus() {
        // Becomes true at the first bonus with the contributions head; stays false when there is
        // no battle-end response or no such entry.
        bool isContributionBonus = false;
        if (DataManager.MultiplayBattleEndResponse != null) {
            foreach (var bonus in DataManager.MultiplayBattleEndResponse.result.bonus) {
                if (bonus.head.Equals(CONTRIBUTION_BONUS_HEAD)) {
                    isContributionBonus = true;
                    break;
                }
            }
        }
        
		return isContributionBonus;
	}
    
    // 戦闘中かどうか判定するメソッド
    protected bool IsBattle() {
        // True only while the encounter's subduing status is "now"; DataManager.Encounter is read
        // without a null check, so every caller needs it set.
        return DataManager.Encounter.data.status.subduing.Equals("now");
    }
    
    // クリアボーナスがあるかどうかを判断するメソッド
    protected bool ExistClearBonus() {
        // Same scan as ExistArchivedContributionBonus, but for the attack head.
        bool isClearBonus = false;
        if (DataManager.MultiplayBattleEndResponse != null) {
            foreach (var bonus in DataManager.MultiplayBattleEndResponse.result.bonus) {
                if (bonus.head.Equals(CLEAR_BONUS_HEAD)) {
                    isClearBonus = true;
                    break;
                }
            }
        }
        return isClearBonus;
    }    
    
    // 戦闘中テーブルビューを表示するメソッド
    private void DisplayTableViewInBattle() {
        tableViewInBattle.gameObject.SetActive(true); 
        tableViewInBattle.ShowTableData();
        // The in-battle list sits under BattleReward2 and the clear list under BattleReward; each
        // display method also turns on that group's scrollbar.
        GameObject reward = GameObjectHelper.FindGameObject(rootObject, "BattleReward2");
        GameObjectHelper.FindDeep(reward, "Scrollbar", true).GetComponent<Scrollbar>().gameObject.SetActive(true);
    }

    // テーブルビューを反映させるメソッド
    private void DisplayTableViewClear() {
        tableViewClear.gameObject.SetActive(true);   
        // Showing the clear table also shows the end line, so the branches that call this do not
        // turn it on themselves.
        endLine.gameObject.SetActive(true);   
        tableViewClear.ShowTableData();        
        GameObject reward = GameObjectHelper.FindGameObject(rootObject, "BattleReward");
        GameObjectHelper.FindDeep(reward, "Scrollbar", true).GetComponent<Scrollbar>().gameObject.SetActive(true);
    }
    
    // アーカイブ貢献度ボーナスを反映させるメソッド
    private void SetUpArchiveBonus() {
        // Each contributions entry becomes a row with its text, level as contribution point,
        // mapped present type and item id. A type missing from PresentTypeDictonary throws
        // KeyNotFoundException, and a null level or item id throws on Value.
        foreach (BattleEnd_Bonus bonus in DataManager.MultiplayBattleEndResponse.result.bonus) {
            if (bonus.head.Equals(CONTRIBUTION_BONUS_HEAD)) {
                ResultBattleItemData item = new ResultBattleItemData() {
                    contributionBonusString = BonusString(bonus), 
                    contributionPoint = bonus.level.Value,
                    type = Constants.PresentTypeDictonary[bonus.type], 
                    itemId = bonus.item_id.Value
                };
                if (IsBattle()) {
                    tableViewInBattle.SetBonusData(item);
                }
                else {
                    tableViewClear.SetBonusData(item);
                }
            }
        }
    }
    
    // ボスウィンドウをセットアップするメソッド
    private void SetUpBossWindow() {
        battleWindow.gameObject.SetActive(true);
        // totalResult is active only during this setup and is moved 15 units down in world space,
        // so ShowTotalResult later activates it at the lowered position; each call lowers it
        // another 15 units.
        totalResult.SetActive(true);
        var position = totalResult.transform.position;
        position.y -= 15f;
        totalResult.transform.position = position;
        
        initBattleWindowButton();
        
        if (DataManager.MultiplayLookupResponse != null) {
            DorrotoGiftMultiplayLookupResultData bossData =  DataManager.MultiplayLookupResponse.result;
            GameObjectHelper.FindDeep(battleWindow, "TextBossName").GetComponent<Text>().text = bossData.pawn.data.name;
            CharaIcon icon = GameObjectHelper.FindDeep(battleWindow, "CharaIcon").GetComponent<CharaIcon>();
            CharaInfo bossCharaInfo = new CharaInfo(bossData.pawn.id);
            icon.SetBookInfo(bossCharaInfo, new CharaBookIconInfo() { useBookNo = false, useRarity = false }); 
            
            // ボス討伐時間
            var bossBattleTime = GameObjectHelper.FindDeep(battleWindow, "TextBattleTime").GetComponent<Text>();
            // The countdown ends at the encounter's creation time plus the event's battle time
            // limit; if either is null the sum is null and Value throws InvalidOperationException.
            bossBattleTime.GetComponent<CountdownText>().StartCountdown(Constants.TextColorNum.PURPLE, (DataManager.Encounter.created_at + bossData.raid_event.data.limit.battle_time).Value, null);
        }
        
        // ボスレベル
        GameObjectHelper.FindDeep(battleWindow, "TextLevel").GetComponent<Text>().text = TextUtil.TextPink(bossLevel) ;
        
        // 討伐者数
        if (DataManager.MultiplayBattleEndResponse != null) {
            GameObjectHelper.FindDeep(battleWindow, "TextHelper").GetComponent<Text>().text = TextUtil.TextYellow(DataManager.MultiplayBattleEndResponse.result.rescue.Count + "人");   
        }
        
        // 残りVital
        if (DataManager.Encounter != null) {
            GameObjectHelper.FindDeep(battleWindow, "TextVital").GetComponent<Text>().text = DataManager.Encounter.data.status.remaining_vitality.ToString();
            // 何％倒せているのかを計算している、ゲージの長さに反映するため
            float bossHealth = (float)DataManager.Encounter.data.status.remaining_vitality / (float)DataManager.Encounter.data.enemy.vitality;

            Vector2 size = GameObjectHelper.FindDeep(battleWindow, "ImageGaugeMask").GetComponent<Image>().GetComponent<RectTransform>().sizeDelta;
            size.x = size.x * bossHealth;

            GameObjectHelper.FindDeep(battleWindow, "ImageGaugeMask").GetComponent<Image>().GetComponent<RectTransform>().sizeDelta = size;
            
        }
        
        totalResult.SetActive(false);
    }
    
    // クリアリワードを反映させるメソッド
    private void SetUpClearReward() {
        foreach (BattleEnd_Bonus bonus in DataManager.MultiplayBattleEndResponse.result.bonus) {
            if (bonus.head.Equals(CLEAR_BONUS_HEAD)) {
                // Clear rows carry only present type, item id and text, and use the same IsBattle
                // routing as SetUpArchiveBonus.
                ResultBattleItemData item = new ResultBattleItemData() { 
                    type = Constants.PresentTypeDictonary[bonus.type], 
                    itemId = bonus.item_id.Value, 
                    clearBonusString = BonusString(bonus) 
                };
                if (IsBattle()) {
                    tableViewInBattle.SetBonusData(item);
                }
                else {
                    tableViewClear.SetBonusData(item);
                }
            }
        }
    }
    
    // BonusDataをリザルト表現に変換するメソッド
    private String BonusString(BattleEnd_Bonus bonusData)
    {
        // Pawn and sphere names come from master data, with fixed placeholder names when those
        // responses are not loaded; coupon text ignores the amount, crystal and gold embed it,
        // e.g. a gold amount of 500 gives "500ゴールド", and any other type yields an empty string.
        if (bonusData.type.Equals("pawn"))
        {
            if (DataManager.PawnGetAllResponse != null) {
                return CharaInfo.GetCharaName((int)bonusData.item_id) + bonusData.amount.ToString() + "体";   
            }
            else {
                return "キャラa" + bonusData.amount.ToString() + "体";
            }
        }
        else if (bonusData.type.Equals("sphere"))
        {
            if (DataManager.SphereAllResponse != null)
            {
                return GetSphere(bonusData.item_id.Value).data.name + bonusData.amount + "個";
            }
            else
            {
                return "スフィアA" + bonusData.amount + "個";
            }
        }
        else if (bonusData.type.Equals("coupon"))
        {
            return "クーポンA";
        }
        else if (bonusData.type.Equals("crystal"))
        {
            return string.Format("クリスタル{0}個", bonusData.amount);
        }
        else if (bonusData.type.Equals("gold"))
        {
            return string.Format("{0}ゴールド", bonusData.amount);
        }
        else {
            return string.Empty;
        }
    }
    
    private Game_Sphere_TableJson GetSphere(int sphere_id) {
        // Linear search for the first sphere with a matching id; returns null when none matches.
        Game_Sphere_TableJson sphere = null;
        
        foreach (Game_Sphere_TableJson s in DataManager.SphereAllResponse.SphereList) {
            if (s.id == sphere_id) {
                sphere = s;
                break;
            }
        }
        
        return sphere;
    }
}
