/*
 * Shows the evolution screen for the pawn in DataManager.Select_Pawn. Init draws the pawn's
 * current icon and stats, up to five material icons with owned counts, the evolved form and the
 * gold cost. While filling the materials it works out one flag that is true only when every
 * requirement is met. That flag decides whether the evolved stats are shown or masked and whether
 * the evolve button is enabled. OnClickEvolution checks gold, then runs EvolutionProcedures with
 * the material pawn ids; on success it refreshes player status and opens the result. Init and
 * OnClickEvolution both read Select_Pawn, so a pawn must be selected before the screen is used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using System.Linq;

public class CharaEvolution : CanvasBase
{
    /** 定数 */
    // 素材ペット最大数
    static readonly int MAX_EVOLVE_MATERIALS = 5;
    // ステータスの表示なし
    static readonly string NOTING_STATUS_TEXT = "???";

    /** SerializeField */
    [SerializeField]
    private GameObject beforeCharaObject;
    [SerializeField]
    private GameObject afterCharaObject;
    /// <summary>
    /// Init writes indexes 0 to MAX_EVOLVE_MATERIALS - 1, so this array needs at least that many
    /// icons.
    /// </summary>
    [SerializeField]
    private CharaIcon[] materialCharaIcons;
    [SerializeField]
    private Text goldText;
    [SerializeField]
    private Button evolveButton;


    protected override void Awake()
    {
        base.Awake();
        if (backButton != null)
        {
            // Existing runtime listeners are dropped first, so the handler added below, which
            // deselects the pawn and then pops back to the CHARA canvas, replaces any earlier
            // back-button handler.
            backButton.onClick.RemoveAllListeners();
            backButton.onClick.AddListener(() =>
            {
                DataManager.DeselectPawn();
                if (navigationScript != null)
                {
                    navigationScript.PopCanvas(Navigation.CanvasNum.CHARA);
                }
            });
        }
    }

    public override void Init()
    {
        {
            // 進化前ペット情報セット
            beforeCharaObject.FindDeep("CharaIcon", true).GetComponent<CharaIcon>().SetInfo(DataManager.Select_Pawn, new CharaIconInfo());

            // ステータスのセット
            SetupCharaStatus(beforeCharaObject, DataManager.Select_Pawn, true);
        }

        // Starts true and turns false as soon as any material is short. It is later passed to
        // SetupCharaStatus and to the evolve button.
        var isEvolve = true;
        {
            // 素材ペット情報セット
            var charaBookIconInfo = new CharaBookIconInfo() { useLevel = true };
            charaBookIconInfo.useCount = true;
            // This overrides the initializer above, so the material icons show the owned count but
            // no level.
            charaBookIconInfo.useLevel = false;
            var materialNum = 0;

            foreach (var materialInfo in DataManager.Select_Pawn.MaterialCharaInfoForEvolution)
            {
                var info = materialInfo.Key;
                if (!info.IsRegistedBook)
                {
                    info.SetDummyId(Constants.DummyPawnNum.EVOLUTION);
                }

                // For example, a material that needs 2 copies when the user owns 1 gives false,
                // which marks this icon and clears isEvolve for the whole screen.
                charaBookIconInfo.isEvolve = info.CountUserPawn >= materialInfo.Value;

                if (!charaBookIconInfo.isEvolve)
                {
                    isEvolve = false;
                }

                charaBookIconInfo.materialCount = info.CountUserPawn;
                // materialNum indexes the icon array directly, so the number of required materials
                // must not exceed its length.
                this.materialCharaIcons[materialNum].SetBookInfo(info, charaBookIconInfo);
                materialNum++;
            }

            var dummyMaterial = new CharaInfo();
            dummyMaterial.SetDummyId(Constants.DummyPawnNum.NOTHING);
            // For example, with 2 materials, slots 0 and 1 are filled above and slots 2 to 4 get
            // the NOTHING dummy. The shared charaBookIconInfo still holds the flags left by the
            // last material.
            for (var i = materialNum; i < MAX_EVOLVE_MATERIALS; i++)
            {
                materialCharaIcons[i].SetBookInfo(dummyMaterial, charaBookIconInfo);
            }
        }

        {
            // 進化後ペット情報セット
            var charaBookIconInfo = new CharaBookIconInfo() { useLevel = true, useRarity = true};
            var afterCharaInfo = DataManager.Select_Pawn.EvolveCharaInfo;

            // 素材不足時の完全体アイコン表示処理
            if (!isEvolve && !afterCharaInfo.IsRegistedBook)
            {
                // The NOHAD dummy is applied only when the materials fall short and the evolved
                // form is not registered in the book. A registered form keeps its real icon even
                // while it cannot be evolved.
                afterCharaInfo.SetDummyId(Constants.DummyPawnNum.NOHAD);
            }

            // 完全体のセットアップ
            afterCharaObject.FindDeep("CharaIcon", false).GetComponent<CharaIcon>().SetBookInfo(afterCharaInfo, charaBookIconInfo);

            // 完全体のステータスセットアップ
            SetupCharaStatus(afterCharaObject, afterCharaInfo, isEvolve);
        }

        // 金額の設定
        goldText.text = DataManager.Select_Pawn.PaymentGoldForEvolution.ToString();

        // ボタン制御
        ComUtil.ButtonInteractableWithText(evolveButton, isEvolve, "Text");
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected override void Update ()
    {
        base.Update();
    }

    public void OnCkickMaterial(int index)
    {
    }

    public void OnClickChange()
    {
        if (navigationScript != null)
        {
            navigationScript.PushCanvas(Navigation.CanvasNum.SELECT_CHARA);
        }
    }

    private void ConfirmUnderGold()
    {
        var options = new ModalCommonOptions();
        // Shows the under-gold modal with default options and nothing more. OnClickEvolution
        // returns right after it.
        ModalCommon.ShowUnderGoldForStrengthen(options);
    }

    public void OnClickEvolution()
    {
        // Gold equal to the cost passes. Less than the cost shows the modal and sends no request.
        if(DataManager.UserLookupResponse.GoldCount < DataManager.Select_Pawn.PaymentGoldForEvolution)
        {
            ConfirmUnderGold();
            return;
        }

        // Takes the ids of the user's own pawns to be used up, not the book entries used for
        // display in Init.
        var materialPawnIdList = DataManager.Select_Pawn.MaterialUserPawnList.Select((c) => { return c.id.Value; }).ToList();
        var evolutionProcedures = 
            new EvolutionProcedures(this).AddPawnIdList(materialPawnIdList);

        evolutionProcedures.Start((List<Message> messageList, bool IsError) =>
       {
           // On error the callback returns at once, so player status is not refreshed and the
           // screen does not change.
           if (IsError) return;

           // ステータス情報をゲーム内に更新
           if (navigationScript != null)
           {
               navigationScript.UpdatePlayerStatus();
               // Status is refreshed before the result screen is opened.
               navigationScript.OnTappedButtonEvolutionResult();
           }
       });
    }

    /// <summary>
    /// キャラステータスをセットアップ
    /// </summary>
    /// <param name="chara">キャラのオブジェクト</param>
    /// <param name="info">情報</param>
    /// <param name="displayStatus">ステータスを表示するかどうか</param>
    private void SetupCharaStatus(GameObject chara, CharaInfo info, bool displayStatus)
    {

        // When false, all four fields show "???" instead of values.
        if (displayStatus)
        {
            chara.FindDeep("TextVital", false).GetComponent<Text>().text = info.Vitality.ToString();
            chara.FindDeep("TextAttack", false).GetComponent<Text>().text = info.Attack.ToString();
            chara.FindDeep("TextRecovery", false).GetComponent<Text>().text = info.Recovery.ToString();
            chara.FindDeep("TextCost", false).GetComponent<Text>().text = info.Cost.ToString();
        } else
        {
            chara.FindDeep("TextVital", false).GetComponent<Text>().text = NOTING_STATUS_TEXT;
            chara.FindDeep("TextAttack", false).GetComponent<Text>().text = NOTING_STATUS_TEXT;
            chara.FindDeep("TextRecovery", false).GetComponent<Text>().text = NOTING_STATUS_TEXT;
            chara.FindDeep("TextCost", false).GetComponent<Text>().text = NOTING_STATUS_TEXT;
        }
    }

}
