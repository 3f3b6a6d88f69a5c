/*
 * Runs a summon sequence with iTween instead of an Animator. PlayGachaAnimaton chooses diamond or
 * coin and single or ten, then bobs a tap icon until the player taps. The tap spawns copies of the
 * thrown item, which fly into imageInitOrb with staggered delays. When all of them have arrived, a
 * flare fades in and rank orbs fly out of that point, one per result. When the last orb lands, the
 * callback runs, iTween's tween list is cleared and the object is destroyed. playCount and
 * playedCount are reused by both phases, first counting items and then counting orbs. Any tap
 * after the start jumps straight to that final step through OnCompleteMoveOrbForcing.
 */
using System;
using System.Collections.Generic;
using StansAssets.Animation;

using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;

public class GachaAnimation : MonoBehaviour
{
    /// <summary> 召喚回数 単発 </summary>
    private const int GACHA_COUNT_ONE = 1;
    /// <summary> 召喚回数 10連 </summary>
    private const int GACHA_COUNT_TEN = 10;

    /// <summary> 投げる物 ダイヤ </summary>
    [SerializeField]
    private Image imageDia;
    /// <summary> 投げる物 コイン </summary>
    [SerializeField]
    private Image imageCoin;

    /// <summary> タップアイコンのエフェクト </summary>
    [SerializeField]
    private GameObject objTapEffect;
    /// <summary> 演出を開始させるフレア </summary>
    [SerializeField]
    private Image imageFlare;
    /// <summary> 当選オーブのImageリスト </summary>
    [SerializeField]
    private List<Image> imageOrbList;
    /// <summary> 最初に当選オーブを出現させる場所 </summary>
    [SerializeField]
    private Image imageInitOrb;

    /// <summary> タップアイコンのアニメーション時間 </summary>
    [SerializeField]
    private float animationTapMoveTime;
    /// <summary> タップアイコンの移動量 </summary>
    [SerializeField]
    private float animationTapMoveY;
    /// <summary> アイテム移動のアニメーション時間 </summary>
    [SerializeField]
    private float animationItemMoveTime;
    /// <summary> アイテム移動のアニメーションの遅延時間 </summary>
    [SerializeField]
    private float animationItemMoveDelayTime;
    /// <summary>
    /// These are the start positions for thrown items. They are reused in a cycle when there are
    /// more items than entries, so the list must not be empty.
    /// </summary>
    [SerializeField]
    private List<Vector3> initItemPosList;
    /// <summary> アイテム放出時の初期サイズ </summary>
    [SerializeField]
    private float initItemSize;
    /// <summary> アイテム移動中の回転アニメーション時間 </summary>
    [SerializeField]
    private float animationItemRotate;
    /// <summary> アイテム移動中の移動後のサイズ </summary>
    [SerializeField]
    private float scalingItemSize;
    /// <summary>フレアがフェードインするアニメーション時間 </summary>
    [SerializeField]
    private float animationFlareFadeIn;
    /// <summary>フレアの初期サイズ</summary>
    [SerializeField]
    private float initFlareSize;
    /// <summary>オーブが移動するアニメーション時間</summary>
    [SerializeField]
    private float animationOrbMoveTime;
    /// <summary>オーブが変える時の遅延時間</summary>
    [SerializeField]
    private float animationOrbMoveDelayTime;
    /// <summary>オーブの初期サイズ</summary>
    [SerializeField]
    private float initOrbSize;

    /// <summary>
    /// This is the slot in imageOrbList used for the single orb, so it must be a valid index into
    /// that list.
    /// </summary>
    [SerializeField]
    private int centerIndex = 7;

    /// <summary> 初期状態のタップを待ってから演出開始するやつ用 </summary>
    private bool isWaitGacha = true;
    /// <summary> 透明な色 </summary>
    private Color transparencyColor = new Color(1, 1, 1, 0);
    /// <summary> 半透明な色 </summary>
    private Color translucentColor = new Color(1, 1, 1, 0.5f);
    /// <summary> 非透明な色 </summary>
    private Color defaultColor = new Color(1, 1, 1, 1);

    /// <summary> 演出中に放出する画像 </summary>
    private Image imageThrowItem;
    /// <summary> 投げるアイテムがダイヤかコインかのチェック用 </summary>
    private bool isCrystal;
    /// <summary> 単発なのか10連なのかのチェック用 </summary>
    private bool isOnlyOne;
    /// <summary> タップを反応させてもOKか </summary>
    private bool isCanTap;
    /// <summary> アイテムを放出する数を格納する変数 </summary>
    private int playCount;
    /// <summary> アイテムを放出した数を格納する変数 </summary>
    private int playedCount;

    /// <summary>
    /// Only tapEffectAnchoredPos is used as the base for the bob; the other two positions are
    /// captured for the log lines.
    /// </summary>
    private Vector3 tapEffectPos = new Vector3();
    private Vector3 tapEffectTransformPos = new Vector3();
    private Vector3 tapEffectAnchoredPos = new Vector3();

    /// <summary>
    /// The callback is set by SetCallback and invoked by whichever completion path ends the
    /// sequence.
    /// </summary>
    private Action callback;

    private void Awake()
    {
        // The tap effect is activated before its positions are read. The flare and orbs start
        // transparent so they stay invisible until their fade-ins.
        objTapEffect.SetActive(true);
        tapEffectPos = objTapEffect.transform.position;
        tapEffectTransformPos = objTapEffect.GetComponent<RectTransform>().position;
        tapEffectAnchoredPos = objTapEffect.GetComponent<RectTransform>().anchoredPosition3D;

        imageFlare.color = transparencyColor;
        foreach (var image in imageOrbList)
        {
            image.color = transparencyColor;
        }
        isWaitGacha = true;
        isCanTap = false;
        // The inspector value is overwritten with 1% of screen height; for example, a height of
        // 1080 gives a bob of 10.8 units.
        animationTapMoveY = Screen.height * 0.01f;

        GFTLog.D("GachaAnimation Awake tapEffectPos.y:" + tapEffectPos.y);
        GFTLog.D("GachaAnimation Awake tapEffectTransformPos.y:" + tapEffectTransformPos.y);
        GFTLog.D("GachaAnimation Awake tapEffectAnchoredPos.y:" + tapEffectAnchoredPos.y);
    }

    // Use this for initialization
    private void Start()
    { }

    // Update is called once per frame
    private void Update()
    {
        // A release of the primary button counts as a tap, and it is accepted only once isCanTap
        // is set. The first tap starts the throw, and any later tap skips to the end.
        if(isCanTap == true && Input.GetMouseButtonUp(0) == true)
        {
            if(isWaitGacha == true)
            {
                isWaitGacha = false;

                StartGachaAnimation();
            }
            else
            {
                OnCompleteMoveOrbForcing();
            }
        }
    }

    public void SetCallback(Action callback)
    {
        this.callback = callback;
    }

    /// <summary>
    /// タップ指示を演出開始用に遷移させる
    /// アニメパラメータセット
    /// </summary>
    public void PlayGachaAnimaton()
    {
        // GIFT and unknown types both fall back to a single diamond throw.
        switch (DataManager.GachaType)
        {
            case Constants.GachaTypeNum.CRYSTAL_SINGLE:
                isCrystal = true;
                isOnlyOne = true;
                break;
            case Constants.GachaTypeNum.CRYSTAL_BUNDLE:
                isCrystal = true;
                isOnlyOne = false;
                break;
            case Constants.GachaTypeNum.GIFT:
                isCrystal = true;
                isOnlyOne = true;
                break;
            case Constants.GachaTypeNum.GOLD_SINGLE:
                isCrystal = false;
                isOnlyOne = true;
                break;
            case Constants.GachaTypeNum.GOLD_BUNDLE:
                isCrystal = false;
                isOnlyOne = false;
                break;
            default:
                isCrystal = true;
                isOnlyOne = true;
                break;
        }

        // Taps are not accepted yet, because isCanTap only becomes true when the first bob leg
        // finishes.
        StartMoveTap();
    }

    private void StartMoveTap()
    {
        GFTLog.D("StartMoveTap");
        GFTLog.D("StartMoveTap tapEffectPos.y:" + tapEffectPos.y + " moveY:" + animationTapMoveY);
        GFTLog.D("StartMoveTap tapEffectTransformPos.y:" + tapEffectTransformPos.y);
        GFTLog.D("StartMoveTap tapEffectAnchoredPos.y:" + tapEffectAnchoredPos.y);

        //タップの指を上下させるアニメーションの開始
        objTapEffect.GetComponent<RectTransform>().MoveTo(new Vector2(tapEffectAnchoredPos.x, tapEffectAnchoredPos.y + animationTapMoveY), animationTapMoveTime, 0.0f, iTween.EaseType.linear, () =>
        {
            OnCompleteMoveTap(true);
        });
    }

    private void OnCompleteMoveTap(bool isEndUp)
    {
        // Once the throw has started, this returns without scheduling another leg, which ends the
        // bob loop.
        if (isWaitGacha == false)
        {
            return;
        }

        isCanTap = true;
        float moveY = animationTapMoveY;

        // The legs alternate around the base position. After an upward leg the next target is base
        // minus moveY, then base plus moveY, and so on; with a moveY of 10.8 the icon swings
        // between y-10.8 and y+10.8.
        if (isEndUp == true)
        {
            moveY *= -1;
        }

        GFTLog.D("OnCompleteMoveTap isEndUp:" + isEndUp);
        GFTLog.D("OnCompleteMoveTap tapEffectPos.y:" + tapEffectPos.y + " moveY:" + moveY);
        GFTLog.D("OnCompleteMoveTap tapEffectTransformPos.y:" + tapEffectTransformPos.y);
        GFTLog.D("OnCompleteMoveTap tapEffectAnchoredPos.y:" + tapEffectAnchoredPos.y);

        //タップの指を上下させるアニメーションの開始
        objTapEffect.GetComponent<RectTransform>().MoveTo(new Vector2(tapEffectAnchoredPos.x, tapEffectAnchoredPos.y + moveY), animationTapMoveTime, 0.0f, iTween.EaseType.linear, () =>
        {
            OnCompleteMoveTap(!isEndUp);
        });
    }

    public void StartGachaAnimation()
    {
        // Stopping the bob tween before deactivation keeps its pending completion from driving the
        // icon again.
        if(objTapEffect.GetComponent<iTween>() != null)
        {
            iTween.Stop(objTapEffect);
        }
        objTapEffect.SetActive(false);

        if (isCrystal == true)
        {
            imageThrowItem = imageDia;
        }
        else
        {
            imageThrowItem = imageCoin;
        }

        if (isOnlyOne == true)
        {
            playCount = GACHA_COUNT_ONE;
        }
        else
        {
            playCount = GACHA_COUNT_TEN;
        }

        playedCount = 0;

        // The loop makes one clone per item under the template's parent. All clones share the same
        // move time, and delay i × animationItemMoveDelayTime staggers their launches.
        for (int i = 0; i < playCount; i++)
        {
            GameObject obj = (GameObject)Instantiate(imageThrowItem.gameObject);
            obj.SetActive(true);
            obj.GetComponent<Image>().color = transparencyColor;
            obj.transform.SetParent(imageThrowItem.gameObject.transform.parent);

            int initPosNum = 0;
            if (i != 0)
            {
                // The start slot cycles through initItemPosList; for example, with four entries
                // item 5 starts at entry 1.
                initPosNum = i % initItemPosList.Count;
            }

            obj.transform.localScale = new Vector3(initItemSize, initItemSize, initItemSize);
            obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(initItemPosList[initPosNum].x, initItemPosList[initPosNum].y, initItemPosList[initPosNum].z);

            // iTween finds OnCompleteItemMove by name on this gameObject, so renaming that method
            // breaks the chain. The clone is passed in so it can be destroyed on arrival.
            iTween.MoveTo(obj, iTween.Hash(
                Constants.ITWEEN_PARAM_POSITION, imageInitOrb.gameObject.transform.position,
                Constants.ITWEEN_PARAM_TIME, animationItemMoveTime,
                Constants.ITWEEN_PARAM_DELAY, animationItemMoveDelayTime * i,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteItemMove",
                Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj,
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
            ));
            // This value runs from 1.5 down to 0 over the flight, and OnUpdateItemMove turns it
            // into a fade-in followed by a fade-out.
            iTween.ValueTo(obj, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 1.5f,
                Constants.ITWEEN_PARAM_TO, 0f,
                Constants.ITWEEN_PARAM_TIME, animationItemMoveTime,
                Constants.ITWEEN_PARAM_DELAY, animationItemMoveDelayTime * i,
                Constants.ITWEEN_PARAM_ON_UPDATE, (Action<System.Object>)((newValue) =>
                {
                    OnUpdateItemMove(obj, (float)newValue);
                }),
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject
            ));

            var angle = animationItemRotate;
            // Clones right of world x 0 spin the opposite way. The spin loops every half of the
            // move time.
            if (obj.transform.position.x > 0.0f)
            {
                angle = angle * -1;
            }
            iTween.RotateTo(obj,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_Z, angle,
                    "islocal", true,
                    Constants.ITWEEN_PARAM_TIME, animationItemMoveTime / 2,
                    Constants.ITWEEN_PARAM_DELAY, animationItemMoveDelayTime * i,
                    Constants.ITWEEN_PARAM_LOOP_TYPE, iTween.LoopType.loop,
                    Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.linear));
            iTween.ScaleTo(obj,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_X, scalingItemSize,
                    Constants.ITWEEN_PARAM_Y, scalingItemSize,
                    Constants.ITWEEN_PARAM_Z, scalingItemSize,
                    Constants.ITWEEN_PARAM_TIME, animationItemMoveTime,
                    Constants.ITWEEN_PARAM_DELAY, animationItemMoveDelayTime * i
                ));
        }
    }

    public void OnUpdateItemMove(GameObject obj, float value)
    {
        if (value > 1.0f)
        {
            // Values above 1 are mapped by (1.5 - v) × 2, so alpha rises from 0 to 1 while v falls
            // from 1.5 to 1, then follows v down to 0; for example, v = 1.25 gives an alpha of
            // 0.5.
            value = (1.5f - value) * 2.0f;
        }
        obj.GetComponent<Image>().color = new Color(1, 1, 1, value);
    }

    // 召喚アイテムがゴールに着く事に増えてく
    public void OnCompleteItemMove(GameObject obj)
    {
        iTween.Stop(obj);
        Destroy(obj);

        // Every arrival counts, and only the last one, the tenth in a ten-pull, goes on to start
        // the flare.
        playedCount++;

        if (playCount > playedCount)
        {
            return;
        }

        // The flare grows from initFlareSize to 1 while its alpha fades from 0 to 1 over the same
        // time. The end of the fade triggers OnCompleteFadeInFlare by name.
        imageFlare.gameObject.transform.localScale = new Vector3(initFlareSize, initFlareSize, initFlareSize);
        iTween.ValueTo(imageFlare.gameObject, iTween.Hash(
            Constants.ITWEEN_PARAM_FROM, 0.0f,
            Constants.ITWEEN_PARAM_TO, 1f,
            Constants.ITWEEN_PARAM_TIME, animationFlareFadeIn,
            Constants.ITWEEN_PARAM_ON_UPDATE, (Action<System.Object>)((newValue) =>
            {
                OnUpdateImageAlpha(imageFlare, (float)newValue);
            }),
            Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
            Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeInFlare",
            Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
        ));
        iTween.ScaleTo(imageFlare.gameObject, iTween.Hash(
            Constants.ITWEEN_PARAM_X, 1f,
            Constants.ITWEEN_PARAM_Y, 1f,
            Constants.ITWEEN_PARAM_Z, 1f,
            Constants.ITWEEN_PARAM_TIME, animationFlareFadeIn
        ));
    }
    public void OnUpdateImageAlpha(Image image, float value)
    {
        image.color = new Color(1, 1, 1, value);
    }

    // 召喚アイテムが画面中央に溜まっている時のフレア
    public void OnCompleteFadeInFlare()
    {
        List<Gacha_Play> playResultList = new List<Gacha_Play>();
        if (isOnlyOne == true)
        {
            playResultList = DataManager.GachaPlay1Response.GachaResultList;
        }
        else
        {
            playResultList = DataManager.GachaPlay10Response.GachaResultList;
        }
        // The orb count comes from the response rather than the item count, and playedCount
        // restarts so that OnCompleteMoveOrb counts orbs.
        playCount = playResultList.Count;
        playedCount = 0;

        for (int i = 0; i < playCount; i++)
        {
            Image orbImage = null;
            if (isOnlyOne == true)
            {
                // A single result uses the centre slot. Multiple results fill imageOrbList in
                // order, so the list needs at least as many entries as there are results.
                orbImage = imageOrbList[centerIndex];
            }
            else
            {
                orbImage = imageOrbList[i];
            }
            // The rarity number is appended to the resource path; for example, rarity 3 loads
            // "orb_rank3" from the common texture folder.
            int rarityInt = (int)playResultList[i].pawn_data.data.rarity;

            orbImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "orb_rank" + rarityInt);
            orbImage.gameObject.SetActive(true);
            orbImage.color = transparencyColor;

            // MoveFrom and ScaleFrom start each orb at imageInitOrb's position and scale and
            // animate it back to its own placed slot. The alpha fade uses the same timing and the
            // same per-orb delay.
            iTween.MoveFrom(orbImage.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_X, imageInitOrb.gameObject.transform.position.x,
                Constants.ITWEEN_PARAM_Y, imageInitOrb.gameObject.transform.position.y,
                Constants.ITWEEN_PARAM_Z, imageInitOrb.gameObject.transform.position.z,
                Constants.ITWEEN_PARAM_TIME, animationOrbMoveTime,
                Constants.ITWEEN_PARAM_DELAY, animationOrbMoveDelayTime * i,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteMoveOrb",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
            ));

            iTween.ScaleFrom(orbImage.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_X, imageInitOrb.gameObject.transform.localScale.x,
                Constants.ITWEEN_PARAM_Y, imageInitOrb.gameObject.transform.localScale.y,
                Constants.ITWEEN_PARAM_Z, imageInitOrb.gameObject.transform.localScale.z,
                Constants.ITWEEN_PARAM_TIME, animationOrbMoveTime,
                Constants.ITWEEN_PARAM_DELAY, animationOrbMoveDelayTime * i
                ));

            iTween.ValueTo(orbImage.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 0.0f,
                Constants.ITWEEN_PARAM_TO, 1f,
                Constants.ITWEEN_PARAM_TIME, animationOrbMoveTime,
                Constants.ITWEEN_PARAM_DELAY, animationOrbMoveDelayTime * i,
                Constants.ITWEEN_PARAM_ON_UPDATE, (Action<System.Object>)((newValue) =>
                {
                    OnUpdateImageAlpha(orbImage, (float)newValue);
                }),
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject
            ));

        }

    }

    /// <summary>
    /// This is the skip path. It runs the callback right away instead of waiting for the orbs, then
    /// clears and destroys just as a normal finish does.
    /// </summary>
    public void OnCompleteMoveOrbForcing()
    {
        if (callback != null)
        {
            this.callback();
        }

        // iTween.tweens is iTween's static list of registered tweens, shared by every object.
        iTween.tweens.Clear();

        Destroy(gameObject);
    }

    // 当選オーブがゴールに着く事に増えてく
    public void OnCompleteMoveOrb()
    {
        // The count increments on each orb's MoveFrom completion, and the finish runs only once
        // the last orb has landed.
        playedCount++;

        if (playCount > playedCount)
        {
            // 全部のオーブが終わってなかったらreturn
            return;
        }

        if (callback != null)
        {
            this.callback();
        }

        iTween.tweens.Clear();

        Destroy(gameObject);
    }
}
