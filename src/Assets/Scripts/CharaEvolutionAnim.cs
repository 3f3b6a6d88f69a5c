/*
 * Runs an Animator-based evolution effect for the selected pawn. Awake fills the material icons
 * and the evolved image from DataManager.Select_Pawn and freezes the Animator. Play starts it from
 * the WhiteIn state, and Stop, also reached through the throttled finish button, switches it to
 * WhiteOut. OnAllFinished runs the stored callbacks once and destroys the object. CanTap stays
 * false until Play, so Stop does nothing before then.
 */
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using System;
using System.Collections.Generic;

/// <summary>
/// 【アニメーション】 キャラ進化演出
/// </summary>
[RequireComponent(typeof(Animator))]
public class CharaEvolutionAnim : UIBehaviour
{
    /// <summary>
    /// 素材キャラのアイコン
    /// </summary>
    [SerializeField]
    private List<CharaIcon> IconMaterialCharaList;

    /// <summary>
    /// 進化後のキャラアイコン
    /// </summary>
    [SerializeField]
    private Image ImgMainChara;

    /// <summary>
    /// 終了ボタン
    /// </summary>
    [SerializeField]
    private Button BtnFinish;

    private bool CanTap { get; set; }

    private int MatCount { get; set; }
    private Animator Anim;

    /// <summary>
    /// Anim終了時のCallBack
    /// </summary>
    private Action AnimationFinishedCallBack;

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        CanTap = false;

        Anim = GetComponent<Animator>();
        // Speed 0 holds the Animator still until Play sets it back to 1.
        Anim.speed = 0;

        // 素材アイコンの初期化
        var charaIconInfo = new CharaIconInfo() { useRarity = false, useFavorite = false };
        {
            foreach (var materialInfo in DataManager.Select_Pawn.MaterialCharaInfoForEvolution)
            {
                // MatCount doubles as the slot index, so the list must hold at least as many icons
                // as there are materials.
                IconMaterialCharaList[MatCount].SetInfo(materialInfo.Key, charaIconInfo);

                MatCount++;
            }
        }

        // 進化後のアイコンの初期化
        {
            var ImgMainSize = ImgMainChara.rectTransform.sizeDelta;
            ImgMainChara.sprite = DLImage.GetSprite(DataManager.Select_Pawn.MainImageUrl, (int)ImgMainSize.x, (int)ImgMainSize.y);
        }

        // 終了ボタン押下時->アニメ終了
        {
            // 2秒間は連続した押下を無視
            this.BtnFinish.OnClickAsObservable()
                .ThrottleFirst(TimeSpan.FromSeconds(2))
                .Subscribe(_ => Stop());
        }
    }

    private void Update()
    {
        // Copied every frame, so the finish button is only clickable after Play.
        this.BtnFinish.interactable = CanTap;
    }

    /// <summary>
    /// 再生
    /// </summary>
    public void Play(Action callBack)
    {
        // Uses +=, so calling Play twice chains both callbacks, and both run in OnAllFinished.
        AnimationFinishedCallBack += callBack;

        // The Animator receives the number of filled material slots, from 0 upward.
        Anim.SetInteger("selectedCount", MatCount);

        Anim.speed = 1;
        Anim.Play("WhiteIn", 0, 0f);

        CanTap = true;
    }

    /// <summary>
    /// 止める
    /// </summary>
    public void Stop()
    {
        // The isStop flag is set and speed restored before WhiteOut is played from its start, and
        // then the sound effect is cut.
        if (CanTap)
        {
            Anim.SetBool("isStop", true);
            Anim.speed = 1;
            Finish();

            SoundManager.StopSE();
        }
    }

    /// <summary>
    /// 終了
    /// </summary>
    public void Finish()
    {
        Anim.Play("WhiteOut", 0, 0f);
    }

    /// <summary>
    /// アニメーションの終了時
    /// </summary>
    public void OnAllFinished()
    {
        if (AnimationFinishedCallBack != null)
        {
            AnimationFinishedCallBack();
            // 削除する前にnullにして、次の人に迷惑かけないよう初期化（気持ち)
            AnimationFinishedCallBack = null;
        }

        Destroy(this.gameObject);
    }
}
