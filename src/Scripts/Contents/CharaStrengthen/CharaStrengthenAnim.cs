/*
 * Plays the strengthening effect for the current base character and selected materials. Awake
 * fills the material icons and the main image from DataManager and keeps the Animator paused until
 * Play starts WhiteIn with the material count. The finish button, throttled to one tap per two
 * seconds, calls Stop, which moves to WhiteOut. OnAllFinished then runs the stored callback once
 * and destroys this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UniRx;

/// <summary>
/// 合成時の強化演出
/// </summary>
[RequireComponent(typeof(Animator))]
public class CharaStrengthenAnim : UIBehaviour
{
    private Animator Anim;
    private bool CanTap { get; set; }
    private int MatCount { get; set; }

    private Action AnimationFinishedCallBack;

    #region SerializedField
    [SerializeField]
    private List<CharaIcon> IconMaterialCharaList;

    [SerializeField]
    private Image ImgMainChara;

    [SerializeField]
    private Button BtnFinish;

    #endregion

    protected override void Awake()
    {
        base.Awake();
        this.CanTap = false;
        this.Anim = this.GetComponent<Animator>();
        // Speed 0 holds the animator still so that nothing plays before Play.
        this.Anim.speed = 0;

        var iconInfo = new CharaIconInfo { useRarity = false, useFavorite = false };
        foreach (var matChara in DataManager.SelectMaterialCharaList)
        {
            this.IconMaterialCharaList[this.MatCount].SetInfo(matChara, iconInfo);
            this.MatCount++;
        }

        var size = this.ImgMainChara.rectTransform.sizeDelta;
        this.ImgMainChara.sprite = DLImage.GetSprite(DataManager.Select_Pawn.MainImageUrl, (int)size.x, (int)size.y);
        // ThrottleFirst ignores further taps for two seconds after one is accepted.
        BtnFinish.OnClickAsObservable()
            .ThrottleFirst(TimeSpan.FromSeconds(2))
            .Subscribe(_ =>
            {
                this.Stop();
            });

    }

    private void Update()
    {
        // The button becomes tappable only once Play has set CanTap.
        this.BtnFinish.interactable = this.CanTap;
    }

    /// <summary>
    /// 再生
    /// </summary>
    public void Play(Action callBack)
    {
        this.AnimationFinishedCallBack += callBack;
        this.Anim.SetInteger("selectedCount", this.MatCount);
        this.Anim.speed = 1;
        this.Anim.Play("WhiteIn", 0, 0);
        this.CanTap = true;
    }

    /// <summary>
    /// 再生停止
    /// </summary>
    public void Stop()
    {
        // Stop does nothing before Play has run.
        if (this.CanTap)
        {
            this.Anim.SetBool("isStop", true);
            this.Anim.speed = 1;
            this.Finish();
            SoundManager.StopSE();
        }
    }

    /// <summary>
    /// 演出終わり
    /// </summary>
    public void Finish()
    {
        this.Anim.Play("WhiteOut", 0, 0);
    }

    /// <summary>
    /// 何もかも終わり
    /// </summary>
    public void OnAllFinished()
    {

        if (this.AnimationFinishedCallBack != null)
        {
            this.AnimationFinishedCallBack();
            // Cleared after invoking so each stored callback runs once.
            this.AnimationFinishedCallBack = null;
        }

        Destroy(this.gameObject);
    }
}
