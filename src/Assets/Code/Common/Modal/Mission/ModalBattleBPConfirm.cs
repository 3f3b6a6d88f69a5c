/*
 * Confirmation dialog with three BP buttons. UpdateContent shows the boss name and a resolved
 * enemy level, stores that level in DataManager.multi_enemy_level, shows the optional bonus labels
 * for BP2 and BP3, and keeps a callback per button. Pressing any button plays the tap sound and
 * passes that button's callback to CloseTransition. Show follows the same pattern as the other
 * modals: fill the content, then open one frame later.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using SimpleJSON;

public class ModalBattleBPConfirmOptions : ModalBaseOptions
{
    /// <summary>
    /// When set, this replaces the level taken from DataManager.
    /// </summary>
    public int? enemy_level;
    /// <summary>
    /// A null or empty text hides the matching bonus label.
    /// </summary>
    public string bp2BounsText;
    public string bp3BounsText;
    public Action bp1ButtonDelegate;
    public Action bp2ButtonDelegate;
    public Action bp3ButtonDelegate;
}

public class ModalBattleBPConfirm : ModalBase
{
    #region Serialize
    [SerializeField]
    private Button bp1Button;
    [SerializeField]
    private Button bp2Button;
    [SerializeField]
    private Button bp3Button;

    [SerializeField]
    private GameObject myBattleGroup;
    [SerializeField]
    private GameObject resqueBattleGroup;

    [SerializeField]
    private GameObject bp2Bonus;
    [SerializeField]
    private GameObject bp3Bonus;
    #endregion Serialize

    #region ButtonAction
    public static ModalBattleBPConfirm Show(ModalBattleBPConfirmOptions options = null)
    {
		var modalView = ModalBase.Show ("ModalBattleBPConfirm", "ギフトキーパー討伐", options:options);
        ((ModalBattleBPConfirm)modalView).UpdateContent(options);
        CoroutineCommon.CallWaitForOneFrame(() =>
        {
            ((ModalBattleBPConfirm)modalView).OpenTransition();
        });
        return (ModalBattleBPConfirm)modalView;
    }
    #endregion ButtonAction

    /// <summary>
    /// Replaced only when the options supply a non-null delegate; otherwise the previous value
    /// stays.
    /// </summary>
    private Action bp1ButtonDelegate;
    private Action bp2ButtonDelegate;
    private Action bp3ButtonDelegate;

    #region Modal

    /// <summary>
    /// Level precedence: Encounter's enemy level if Encounter exists, otherwise RaidEventSummary's,
    /// then options.enemy_level overrides either. Example: Encounter level 30 with enemy_level 45
    /// shows and stores 45. The result is written to DataManager, not only displayed.
    /// </summary>
    public void UpdateContent(ModalBattleBPConfirmOptions options = null)
    {
        if (myBattleGroup != null)
        {
            myBattleGroup.SetActive(true);
            var result = DataManager.MultiplayLookupResponse.result;
            var textBossName = GameObjectHelper.FindGameObject(myBattleGroup, "TextBossName").GetComponent<Text>();
            textBossName.text = result.pawn.data.name;

            if (DataManager.Encounter == null)
            {
                    DataManager.multi_enemy_level = (int)DataManager.RaidEventSummary.data.enemy.level;
            }
            else
            {
                    DataManager.multi_enemy_level = (int)DataManager.Encounter.data.enemy.level;
            }

            if (options != null && options.enemy_level != null)
                DataManager.multi_enemy_level = (int)options.enemy_level;
            
            var textLebel = GameObjectHelper.FindGameObject(myBattleGroup, "TextLevel").GetComponent<Text>();
            textLebel.text = TextUtil.TextPink(DataManager.multi_enemy_level);
        }

        if (options != null)
        {
            // The bonus text is assigned even while its label is hidden.
            bp2Bonus.SetActive(!string.IsNullOrEmpty(options.bp2BounsText));
            GameObjectHelper.FindDeep(bp2Bonus, "Text").GetComponent<Text>().text = options.bp2BounsText;
            bp3Bonus.SetActive(!string.IsNullOrEmpty(options.bp3BounsText));
            GameObjectHelper.FindDeep(bp3Bonus, "Text").GetComponent<Text>().text = options.bp3BounsText;

            if (options.bp1ButtonDelegate != null)
            {
                bp1ButtonDelegate = options.bp1ButtonDelegate;
            }
            if (options.bp2ButtonDelegate != null)
            {
                bp2ButtonDelegate = options.bp2ButtonDelegate;
            }
            if (options.bp3ButtonDelegate != null)
            {
                bp3ButtonDelegate = options.bp3ButtonDelegate;
            }
        }
    }
   
    #endregion Modal

    #region Handler

    public void OnClickBP1Button()
    {
        OnClickBPButton(bp1ButtonDelegate);
    }

    public void OnClickBP2Button()
    {
        OnClickBPButton(bp2ButtonDelegate);
    }

    public void OnClickBP3Button()
    {
        OnClickBPButton(bp3ButtonDelegate);
    }

    /// <summary>
    /// All three buttons share this path, so the sound and close behaviour stay the same for each.
    /// </summary>
    private void OnClickBPButton(Action buttonDelegate)
    {
        SoundManager.PlaySE(SeNum.UI_TAP);
        CloseTransition(buttonDelegate);
    }

	#endregion Handler
}
