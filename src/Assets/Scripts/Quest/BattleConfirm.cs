/*
 * Drives the battle or quest confirmation screen. Init fills the labels for tutorial, multiplayer,
 * normal or event play, and questVital records the stamina cost for the start check. Pressing
 * start checks party restrictions against the party on the current scroll page and the helper,
 * then stores the chosen party number. It then either navigates, shows a BP or stamina recovery
 * prompt, or refuses. The scroll view supplies the current page, which both the validation and the
 * party number rely on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using static Constants;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.PuzzleGame;
using UnityEngine;
using UnityEngine.UI;

public class BattleConfirm: CanvasBase{
    // 共通
    [SerializeField] Text titleText;
    [SerializeField] GameObject questInfoGroup;
    [SerializeField] GameObject questButtonGroup;
    [SerializeField] GameObject battleInfoGroup;
    [SerializeField] GameObject battleButtonGroup;
    [SerializeField] GameObject bonusLabelImage;
    // チュートリアル
    [SerializeField] GameObject tutorialArrowImage;
    // スクロールビュー
    [SerializeField] BattleConfirmScrollViewController scrollView;

    /// <summary>
    /// Stamina cost of the selected quest, set only by InitNormalDisplay and InitEventDisplay and
    /// read by OnClickStartBattleButton for non-multiplayer battles.
    /// </summary>
    private int questVital;

    protected override void Awake () {
        base.Awake();

        // Every child named ButtonStart is wired up, and ThrottleFirst drops repeat taps within
        // Constants.BUTTON_DISABLE_TIME milliseconds of the first one.
        var buttonStartList = GameObjectHelper.GetChildren(this.gameObject, "ButtonStart", true);
        foreach (var buttonStart in buttonStartList) {
            buttonStart.GetComponent<Button>().OnClickAsObservable().ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME)).Subscribe(_ => { 
                this.OnClickStartBattleButton();
            });
        }
        // The serialized reference is replaced by the controller found under the child named
        // ScrollView. Scrolling starts locked until ScrollUnlock is called.
        scrollView = GameObjectHelper.FindDeep(transform, "ScrollView").gameObject.GetComponent<BattleConfirmScrollViewController>();
        scrollView.LockScroll();
    }

    /// <summary>Init battle information</summary>
    public override void Init(){
        // Tutorial mode takes priority: it shows the arrow and returns before BattleType is read.
        tutorialArrowImage.SetActive(DataManager.IsTutorial);
        if(DataManager.IsTutorial){
            tutorialArrowImage.GetComponent<TutorialArrowImage>().SetArrowPos(new Vector3(0, -300, -90), true);
            InitTutorialDisplay();
            return;
        }
        // Any other BattleType falls to default, which activates no group, so the screen keeps its
        // prefab state.
        switch(DataManager.BattleType){
            case BattleNum.MULTI:
                InitMultiDisplay();
                break;
            case BattleNum.NORMAL:
                InitNormalDisplay();
                break;
            case BattleNum.EVENT:
                InitEventDisplay();
                break;
            default:
                break;
        }
    }

    /// <summary>Init multiplay battle display</summary>
    private void InitMultiDisplay(){
        titleText.text = "バトル確認";

        // The boss name, the BP icons and the bonus label all come from the multiplayer lookup
        // response, which must already be loaded.
        DorrotoGiftMultiplayLookupResultData multiplayLookupResult = DataManager.MultiplayLookupResponse.result;
        battleInfoGroup.SetActive(true);
        battleButtonGroup.SetActive(true);
        GameObjectHelper.FindGameObject(battleInfoGroup,"TextBossName").GetComponent<Text>().text = multiplayLookupResult.pawn.data.name;
        GameObjectHelper.FindGameObject(battleInfoGroup,"TextLevel").GetComponent<Text>().text = TextUtil.TextPink(DataManager.multi_enemy_level);
        // Activates BP1 through BPn, for example BP1 to BP3 when bp is 3. No icon is deactivated
        // here.
        for(int bp = 1; bp <= DataManager.bp; bp++){
            GameObjectHelper.FindGameObject(battleInfoGroup,"BP" + bp).SetActive(true);
        }

        DorrotoGiftMultiplayLookupResultData multiplayMemberList = DataManager.MultiplayLookupResponse.result;

        // The label shows only for bp 2 or 3. Its text takes the three-BP message when bp is 3 and
        // the two-BP message otherwise, so bp 1 still writes the two-BP text into the hidden
        // label.
        bonusLabelImage.SetActive(DataManager.bp > 1);
        GameObjectHelper.FindGameObject(bonusLabelImage,"TextBonusLabel").GetComponent<Text>().text =
            DataManager.bp== 3? multiplayMemberList.raid_event.data.bonus.bp.three.message : multiplayMemberList.raid_event.data.bonus.bp.two.message;
    }

    /// <summary>Init normal battle display</summary>
    private void InitNormalDisplay(){
        titleText.text = "クエスト確認";
        questInfoGroup.SetActive(true);
        questButtonGroup.SetActive(true);
        bonusLabelImage.SetActive(false);

        Game_Quest_TableJson questData = DataManager.SelectQuestData;
        Game_Quest_TableJson playQuestData = DataManager.SelectPlayQuestData;
        // SelectedLevelIndex picks the difficulty name from BATTLE_LEVEL_NAME, so it must be a
        // valid index into that array.
        GameObjectHelper.FindDeep(questInfoGroup, "TextQuestName").GetComponent<Text>().text =
            string.Format("{0}（{1}）", questData.data.name, Constants.BATTLE_LEVEL_NAME[DataManager.SelectedLevelIndex]);
        // QuestVital returns a nullable value, and .Value throws when it is null.
        questVital = DataManager.QuestVital(questData, DataManager.SelectedLevelIndex).Value;
        GameObjectHelper.FindDeep(questInfoGroup, "TextVital").GetComponent<Text>().text = 
            TextUtil.TextPink(questVital);
        // The battle count is read from SelectPlayQuestData, while the name and stamina come from
        // SelectQuestData.
        GameObjectHelper.FindDeep(questInfoGroup, "TextBattleCount").GetComponent<Text>().text = 
            TextUtil.TextYellow(DataManager.QuestBattleCount(playQuestData, DataManager.SelectedLevelIndex));
    }

    /// <summary>Init event battle display</summary>
    private void InitEventDisplay(){
        titleText.text = "クエスト確認";
        questInfoGroup.SetActive(true);
        questButtonGroup.SetActive(true);
        bonusLabelImage.SetActive(false);

        List<Game_Episode_TableJson> episodeTable = DataManager.PlayQuestFindAllQuestWithPlayStatusResponse.EventEpisodeList;
        // First throws when no episode or stage matches the selected numbers, so both must be
        // present in the event list.
        List<Game_Quest_TableJson> questTable = episodeTable.First(c => c.no == DataManager.SelectedEpisodeNo).stage;
        Game_Quest_TableJson pickupQuest = questTable.First(c => c.no == DataManager.SelectedStageNo);
        // The name and stamina come from the quest record looked up by id, while the battle count
        // comes from the play-status entry pickupQuest.
        Game_Quest_TableJson questData = DataManager.QuestDataWithId(pickupQuest.id);
        GameObjectHelper.FindDeep(questInfoGroup, "TextQuestName").GetComponent<Text>().text = 
            questData.data.name;
        questVital = DataManager.QuestVital(questData, DataManager.SelectedLevelIndex).Value;
        GameObjectHelper.FindDeep(questInfoGroup, "TextVital").GetComponent<Text>().text = 
            TextUtil.TextPink(questVital);
        GameObjectHelper.FindDeep(questInfoGroup, "TextBattleCount").GetComponent<Text>().text = 
            TextUtil.TextYellow(DataManager.QuestBattleCount(pickupQuest, DataManager.SelectedLevelIndex));
    }

    private void InitTutorialDisplay(){
        titleText.text = "クエスト確認";
        // Removes the back button's runtime listeners so the tutorial screen cannot be left that
        // way.
        backButton.onClick.RemoveAllListeners();
        questInfoGroup.SetActive(true);
        questButtonGroup.SetActive(true);
        bonusLabelImage.SetActive(false);
        // All tutorial values come from constants and always use the first difficulty name.
        // questVital is not set here because the tutorial start path never checks stamina.
        GameObjectHelper.FindDeep(questInfoGroup, "TextQuestName").GetComponent<Text>().text =
            string.Format("{0}（{1}）", Constants.Tutorial.BATTLE_NAME, Constants.BATTLE_LEVEL_NAME[0]);
        GameObjectHelper.FindDeep(questInfoGroup, "TextVital").GetComponent<Text>().text = 
            TextUtil.TextPink(Constants.Tutorial.BATTLE_VITAL.ToString());
        GameObjectHelper.FindDeep(questInfoGroup, "TextBattleCount").GetComponent<Text>().text = 
            TextUtil.TextYellow(Constants.Tutorial.BATTLE_COUNT.ToString());
    }

    protected override void Start () {
        base.Start();
    }
    
    protected override void Update () {
        base.Update();
    }

    /// <summary>
    /// Both lock methods are null-guarded because scrollView may be missing before Awake has found
    /// it.
    /// </summary>
    public override void ScrollLock(){
        if(scrollView != null){
            scrollView.LockScroll();
        }
    }

    public override void ScrollUnlock(){
        if(scrollView != null){
            scrollView.UnlockScroll();
        }
    }

    /// <summary>
    /// Runs in order: the tutorial shortcut, the restriction check, storing the party, then the
    /// resource checks. A failed check stops the flow with a modal, and the party number is not
    /// stored.
    /// </summary>
    public void OnClickStartBattleButton(){
        SoundManager.PlaySE(SeNum.UI_TAP);
        if(DataManager.IsTutorial){
            DataManager.TutorialStage2Setteing();
            navigationScript.OnTappedButtonStartQuest();
            return;
        }

        string restriction = this.ValidBattleCondition();
        if(restriction != null){
            //Show restriction message
            ModalCommon.ShowUnderCondition(restriction);
            return;
        }
        // Converts the zero-based page to a one-based party number, so page 0 becomes party 1. The
        // same value becomes the selected battle team.
        DataManager.DefaultPartyNo = (this.scrollView.CurrentPage + 1);
        DataManager.SelectedBattleTeamNo = DataManager.DefaultPartyNo;

        if(DataManager.BattleType == BattleNum.MULTI){
            // Multiplayer compares the BP cost with current total BP. For example, bp 3 against 2
            // BP opens the recovery prompt.
            if(DataManager.bp > DataManager.UserLookupResponse.TotalBPNow) {
                ConfirmBPRecovery();
            } else {
                navigationScript.OnTappedButtonStartBattle();
            }
        } else {
            // A cost above maximum stamina can never be paid, so it gets its own modal. For
            // example, cost 30 with max 25 shows that modal, while cost 20 with max 25 and 10 now
            // offers recovery.
            if(this.questVital > DataManager.UserLookupResponse.StaminaMax) {
                ModalCommon.ShowOverMaxStaminaStartQuest();
            } else if(this.questVital > DataManager.UserLookupResponse.StaminaNow){
                ConfirmVitalRecovery();
            } else {
                navigationScript.OnTappedButtonStartQuest();
            }
        }
    }
    
    /// <summary>
    /// The left arrow passes +1 to PageMove and the right arrow passes -1.
    /// </summary>
    public void OnClickLeftArrowButton(){
        scrollView.PageMove(1);
    }

    public void OnClickRightArrowButton(){
        scrollView.PageMove(-1);
    }

    /// <summary>Confirm bp recovery</summary>
    /// <remarks>BPが足りてない場合に表示するモーダル</remarks>
    private void ConfirmBPRecovery(){
        // modal is declared before the call so the button delegates can capture it. The null
        // checks cover a callback firing before the assignment completes.
        ModalCommon modal = null;
        modal = ModalCommon.ShowUnderBP(5, DataManager.UserLookupResponse.CrystalCount, new ModalCommonOptions {
            useAutoClose = false,
            negativeButtonDelegate = () => {
                if (modal != null) {
                    modal.CloseTransition(delegate
                    {
                    });
                }
            },
            positiveButtonDelegate = () => {
                // Navigation to BP recovery waits for the close transition to finish and is
                // skipped if navigationScript is gone.
                if (modal != null) {
                    modal.CloseTransition(delegate
                    {
                        if (navigationScript != null){
                            navigationScript.OnTappedButtonBPRecovery();
                        }
                    });
                }
            }
        }
        );
    }

    /// <summary>Confirm vital recovery</summary>
    /// <remarks>HPが足りてない場合に表示するモーダル</remarks>
    private void ConfirmVitalRecovery(){
        // Same pattern as ConfirmBPRecovery: the captured modal is closed manually, and the
        // positive path opens stamina recovery after the close transition finishes.
        ModalCommon modal = null;
        modal = ModalCommon.ShowUnderVital(5, DataManager.UserLookupResponse.CrystalCount, new ModalCommonOptions {
            useAutoClose = false,
            negativeButtonDelegate = () => {
                if (modal != null) {
                    modal.CloseTransition(delegate
                    {
                    });
                }
            },
            positiveButtonDelegate = () => {
                if (modal != null) {
                    modal.CloseTransition(delegate
                    {
                        if (navigationScript != null){
                            navigationScript.OnTappedButtonVitalRecovery();
                        }
                    });
                }
            }
        });
    }
    
    /// <summary>Valid battle condition</summary>
    /// <returns>条件を満たしていなかった場合、表示メッセージを返す</returns>
    private string ValidBattleCondition(){
        // Normal and event battles share ValidQuestCondition. A null result means the start may go
        // ahead.
        switch(DataManager.BattleType){
            case BattleNum.MULTI:
                return this.ValidMultiCondition();
            case BattleNum.NORMAL:
                return this.ValidQuestCondition();
            case BattleNum.EVENT:
                return this.ValidQuestCondition();
            default:
                return null;
        }
    }

    private string ValidMultiCondition(){
        DorrotoGiftMultiplayLookupResultData multiplayLookupResult = DataManager.MultiplayLookupResponse.result;
        // The raid event's race and element flags are converted to the shared condition types, and
        // detail is the message shown when they fail.
        Raid_event_Conditions_DataJson raidEventCondition = multiplayLookupResult.raid_event.data.conditions;
        if(!this.ValidCondition((RaceCondition)raidEventCondition.race, 
                                (ElementCondition)raidEventCondition.element)
        ){
            return raidEventCondition.detail;
        }
        return null;
    }

    /// <summary>
    /// Level index 0, 1 or 2 selects the easy, normal or hard conditions. Any other index returns
    /// null, meaning no restriction.
    /// </summary>
    private string ValidQuestCondition(){
        Game_Quest_TableJson questData = DataManager.SelectQuestData;
        // 条件の対象になっている属性や種族は条件を満たせない
        if(DataManager.SelectedLevelIndex == 0){
            if(!this.ValidCondition((RaceCondition)questData.data.difficulty.easy.conditions.race, 
                                    (ElementCondition)questData.data.difficulty.easy.conditions.element)
            ){
                return questData.data.difficulty.easy.conditions.detail;
            }
        } else if(DataManager.SelectedLevelIndex == 1){
            if(!this.ValidCondition((RaceCondition)questData.data.difficulty.normal.conditions.race, 
                                    (ElementCondition)questData.data.difficulty.normal.conditions.element)
            ){
                return questData.data.difficulty.normal.conditions.detail;
            }
        } else if(DataManager.SelectedLevelIndex == 2){
            if(!this.ValidCondition((RaceCondition)questData.data.difficulty.hard.conditions.race, 
                                    (ElementCondition)questData.data.difficulty.hard.conditions.element)
            ){
                return questData.data.difficulty.hard.conditions.detail;
            }
        }
        return null;
    }

    /// <summary>
    /// A false flag marks that race or element as forbidden. A null flag makes .Value throw. Races
    /// are checked before elements, and the first group with a match returns false. For example,
    /// red false with everything else true forbids FIRE only.
    /// </summary>
    private bool ValidCondition(RaceCondition raceCondition, ElementCondition elementCondition){
        List<RacesNum> invalidRaceList = new List<RacesNum>();
        if(!raceCondition.spirit.Value){
            invalidRaceList.Add(RacesNum.SPIRIT);
        }
        // magical_beast maps to RacesNum.DEVIL and divine_beast to RacesNum.GOD. The color flags
        // map red, blue, green, yellow and purple to FIRE, WATER, WIND, LIGHT and DARK.
        if(!raceCondition.magical_beast.Value){
            invalidRaceList.Add(RacesNum.DEVIL);
        }
        if(!raceCondition.dragon.Value){
            invalidRaceList.Add(RacesNum.DRAGON);
        }
        if(!raceCondition.divine_beast.Value){
            invalidRaceList.Add(RacesNum.GOD);
        }
        if(CheckExistMemberWithRace(invalidRaceList)){
            return false;
        }
        List<AttributeNum> invalidAttrList = new List<AttributeNum>();
        if(!elementCondition.red.Value){
            invalidAttrList.Add(AttributeNum.FIRE);
        }
        if(!elementCondition.blue.Value){
            invalidAttrList.Add(AttributeNum.WATER);
        }
        if(!elementCondition.green.Value){
            invalidAttrList.Add(AttributeNum.WIND);
        }
        if(!elementCondition.yellow.Value){
            invalidAttrList.Add(AttributeNum.LIGHT);
        }
        if(!elementCondition.purple.Value){
            invalidAttrList.Add(AttributeNum.DARK);
        }
        if(CheckExistMemberWithAttributte(invalidAttrList)){
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks the party on the current scroll page and also the helper pawn, so a forbidden helper
    /// alone blocks the start. An empty list returns false.
    /// </summary>
    private bool CheckExistMemberWithRace(List<RacesNum> raceList){
        PartyInfo partyInfo = DataManager.PartyInfoList[this.scrollView.CurrentPage];
        if(raceList.Any(c => partyInfo.IsExistMemberWithRace(c))){
            return true;
        }
        if(raceList.Any(c => c == DataManager.Helper_Pawn.RaceNum)){
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same rule as the race check, applied to elements: a party member or the helper with a
    /// forbidden element makes this return true.
    /// </summary>
    private bool CheckExistMemberWithAttributte(List<AttributeNum> attrList){
        PartyInfo partyInfo = DataManager.PartyInfoList[this.scrollView.CurrentPage];
        if(attrList.Any(c => partyInfo.IsExistMemberWithAttribute(c))){
            return true;
        }
        if(attrList.Any(c => c == DataManager.Helper_Pawn.ElementNum)){
            return true;
        }
        return false;
    }
}

/// <summary>
/// Brings the four JSON race-condition types for easy, normal, hard and raid event into one shape,
/// so ValidCondition needs only one signature. Each explicit cast copies the four flags as they
/// are, nulls included.
/// </summary>
public class RaceCondition{
    public RaceCondition(bool? spirit, bool? divine_beast, bool? magical_beast, bool? dragon){
        this.spirit = spirit;
        this.divine_beast = divine_beast;
        this.magical_beast = magical_beast;
        this.dragon = dragon;
    }
    public bool? spirit{get; set;}
    public bool? divine_beast{get; set;}
    public bool? magical_beast{get; set;}
    public bool? dragon{get; set;}
    public static explicit operator RaceCondition(Quest_Difficulty_Easy_Conditions_Race_DataJson json){
        return new RaceCondition(json.spirit, json.divine_beast, json.magical_beast, json.dragon);
    }
    public static explicit operator RaceCondition(Quest_Difficulty_Normal_Conditions_Race_DataJson json){
        return new RaceCondition(json.spirit, json.divine_beast, json.magical_beast, json.dragon);
    }
    public static explicit operator RaceCondition(Quest_Difficulty_Hard_Conditions_Race_DataJson json){
        return new RaceCondition(json.spirit, json.divine_beast, json.magical_beast, json.dragon);
    }
    public static explicit operator RaceCondition(Raid_event_Conditions_Race_DataJson json){
        return new RaceCondition(json.spirit, json.divine_beast, json.magical_beast, json.dragon);
    }
}

/// <summary>
/// Brings the four JSON element-condition types into one shape in the same way, copying the five
/// color flags as they are, nulls included.
/// </summary>
public class ElementCondition{
    public ElementCondition(bool? red, bool? blue, bool? green, bool? yellow, bool? purple){
        this.red = red;
        this.blue = blue;
        this.green = green;
        this.yellow = yellow;
        this.purple = purple;
    }
    public bool? red{get; set;}
    public bool? blue{get; set;}
    public bool? green{get; set;}
    public bool? yellow{get; set;}
    public bool? purple{get; set;}
    public static explicit operator ElementCondition(Quest_Difficulty_Easy_Conditions_Element_DataJson json){
        return new ElementCondition(json.red, json.blue, json.green, json.yellow, json.purple);
    }
    public static explicit operator ElementCondition(Quest_Difficulty_Normal_Conditions_Element_DataJson json){
        return new ElementCondition(json.red, json.blue, json.green, json.yellow, json.purple);
    }
    public static explicit operator ElementCondition(Quest_Difficulty_Hard_Conditions_Element_DataJson json){
        return new ElementCondition(json.red, json.blue, json.green, json.yellow, json.purple);
    }
    public static explicit operator ElementCondition(Raid_event_Conditions_Element_DataJson json){
        return new ElementCondition(json.red, json.blue, json.green, json.yellow, json.purple);
    }

}
