/*
 * Plays a summon sequence through an Animator that is frozen at start and a tap button that
 * accepts one press per two seconds. Play unfreezes the Animator, starts WhiteIn, queues the
 * finish callback and enables the button. The first accepted tap runs PlayGacha, which switches
 * the button's handler to Stop, sets the thrown item sprite and the rank orb sprites from
 * DataManager's results, and starts GachaStart. Stop goes through Finish to start WhiteOut, and
 * OnAllFinished runs the queued callbacks once and then destroys the object.
 */
using System;
using System.Linq;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 召喚演出を管理する GachaAnim クラス
/// </summary>
[RequireComponent(typeof(Animator))]
public class GachaAnim : UnityEngine.EventSystems.UIBehaviour
{
    /// <summary>
    /// 演出のアニメーション
    /// </summary>
    private Animator Anim;

    /// <summary>
    /// 演出終了時のコールバック
    /// </summary>
    private Action AnimationFinishedCallBack;

    /// <summary>
    /// ダイヤ
    /// </summary>
    [SerializeField]
    private Sprite Crystal;

    /// <summary>
    /// コイン
    /// </summary>
    [SerializeField]
    private Sprite Gold;

    /// <summary>
    /// ランクに対応するオーブ画像
    /// </summary>
    [SerializeField]
    private Sprite[] OrbRankList = new Sprite[6];

    /// <summary>
    /// 単発の召喚で放出するアイテムの画像
    /// </summary>
    [SerializeField]
    private Image SingleItem;

    /// <summary>
    /// 単発の召喚結果のオーブ
    /// </summary>
    [SerializeField]
    private Image SingleGachaOrb;

    /// <summary>
    /// 複数のアイテムを放出・表示するImage最大数
    /// </summary>
    [SerializeField]
    private Image[] ItemList = new Image[10];

    /// <summary>
    /// 複数の召喚結果のオーブ
    /// </summary>
    [SerializeField]
    private Image[] GachaOrbList = new Image[11];

    //タップ可能フラグ
    private bool CanTap { get; set; }

    /// <summary>
    /// タップ用のボタン
    /// </summary>
    [SerializeField]
    private Button BtnTap;

    protected override void Awake()
    {
        base.Awake();

        // The button stays non-interactable until Play runs, because Update copies this flag into
        // it every frame.
        CanTap = false;
        Anim = GetComponent<Animator>();
        // Speed 0 holds the Animator on its first frame until Play sets it back to 1.
        Anim.speed = 0;

        // ThrottleFirst lets the first click through and drops any others for the next two
        // seconds, so a double tap cannot run PlayGacha twice.
        BtnTap.OnClickAsObservable()
            .ThrottleFirst(TimeSpan.FromSeconds(2.0f))
            .Subscribe(_ => PlayGacha());
    }

    void Update()
    {
        BtnTap.interactable = CanTap;
    }

    /// <summary>
    /// 演出の再生
    /// </summary>
    /// <param name="callBack"></param>
    public void Play(Action callBack)
    {
        // Because of +=, repeated Play calls queue every callback, and OnAllFinished runs them all
        // together.
        AnimationFinishedCallBack += callBack;
        Anim.speed = 1;
        Anim.Play("WhiteIn", 0, 0f);
        CanTap = true;
    }

    /// <summary>
    /// 召喚演出の再生
    /// </summary>
    private void PlayGacha()
    {
        //クリックイベント初期化
        BtnTap.onClick.RemoveAllListeners();

        // RemoveAllListeners has just dropped the listener that the Awake subscription added to
        // onClick, so from here on a tap reaches only Stop, with the same two-second throttle.
        BtnTap.OnClickAsObservable()
            .ThrottleFirst(TimeSpan.FromSeconds(2.0f))
            .Subscribe(_ => Stop());

        //召喚タイプ判別
        switch (DataManager.GachaType)
        {
            // Each case gives the Animator its gachaCount, then sets the thrown item sprite and
            // the orb sprites from the matching single or bundle response.
            case Constants.GachaTypeNum.CRYSTAL_SINGLE:
                //単発
                Anim.SetInteger("gachaCount", 1);
                SingleItem.sprite = Crystal;
                SetSingleResultImage();

                break;
            // GIFT shares the gold single path, so it throws the Gold sprite.
            case Constants.GachaTypeNum.GIFT:
            case Constants.GachaTypeNum.GOLD_SINGLE:
                Anim.SetInteger("gachaCount", 1);
                SingleItem.sprite = Gold;
                SetSingleResultImage();

                break;
            case Constants.GachaTypeNum.CRYSTAL_BUNDLE:
                //10連
                Anim.SetInteger("gachaCount", 11);
                // Every Image in ItemList gets the item sprite, whichever count the Animator was
                // given.
                ItemList.ToList().ForEach(image => image.sprite = Crystal);
                SetMultiResultImage();

                break;
            case Constants.GachaTypeNum.GOLD_BUNDLE:
                Anim.SetInteger("gachaCount", 10);
                ItemList.ToList().ForEach(image => image.sprite = Gold);
                SetMultiResultImage();

                break;
        }

        SoundManager.PlaySE(SeNum.GACHA);
        Anim.Play("GachaStart", 0, 0f);
    }

    /// <summary>
    /// 単発の召喚演出用 オーブ着弾部分のランク画像切り替え
    /// </summary>
    private void SetSingleResultImage()
    {
        var data = DataManager.GachaPlay1Response.GachaResultList.First();
        // A null rarity counts as rank 1, and rarity 1 to 6 maps to OrbRankList index 0 to 5; for
        // example, rarity 3 picks index 2.
        var rarity = data.pawn_data.data.rarity ?? 1;
        var index = rarity - 1;

        SingleGachaOrb.sprite = OrbRankList[index];
    }

    /// <summary>
    /// 複数の召喚演出用 オーブ着弾部分のランク画像切り替え
    /// </summary>
    private void SetMultiResultImage()
    {
        var datalist = DataManager.GachaPlay10Response.GachaResultList;

        // Select pairs each result with its position, so result i sets GachaOrbList[i]; the
        // response must hold no more results than GachaOrbList has slots.
        foreach (var item in datalist.Select((data, index) => new { data, index }))
        {
            var image = GachaOrbList[item.index];
            var rarity = item.data.pawn_data.data.rarity ?? 1;
            var index2 = rarity - 1;
            image.sprite = OrbRankList[index2];
        }
    }

    /// <summary>
    /// タップで演出スキップ
    /// </summary>
    public void Stop()
    {
        // Taps that arrive before Play are ignored. Speed is forced to 1 so that WhiteOut actually
        // plays even if the Animator had been held.
        if (CanTap)
        {
            Anim.speed = 1;

            Finish();

            SoundManager.StopSE();
        }

    }

    /// <summary>
    /// 演出終了
    /// </summary>
    public void Finish()
    {
        Anim.Play("WhiteOut", 0, 0f);
    }

    /// <summary>
    /// 演出終了時のコールバック
    /// </summary>
    public void OnAllFinished()
    {
        // The callbacks are cleared after they run so they cannot fire twice, and the GameObject
        // is destroyed whether or not any were queued.
        if (AnimationFinishedCallBack != null)
        {
            AnimationFinishedCallBack();
            AnimationFinishedCallBack = null;
        }
        UnityEngine.Object.Destroy(gameObject);
    }
}
