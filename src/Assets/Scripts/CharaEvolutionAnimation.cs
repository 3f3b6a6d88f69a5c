/*
 * Plays the evolution effect as a chain of iTween callbacks. PlayEvolutionAnimation fades the
 * white mask, OnCompleteWhiteIn fades in each material icon with a staggered delay, and each icon
 * then flies to the main image while shrinking and fading. Once the last icon arrives, the effect
 * group and the white flare grow in, and the flare then scales up to fill the screen.
 * OnCompleteWhiteOut stops the tweens, runs the callback set by SetCallback and destroys the
 * object. A tap anywhere after playback starts jumps straight to OnCompleteWhiteOut. iTween finds
 * the oncomplete handlers by their string names, so those names must match the public methods
 * here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using StansAssets.Animation;

using Dorroto.PriveFenClient.Sdk.Model;

public class CharaEvolutionAnimation : MonoBehaviour
{
    [SerializeField]
    private Image imageLergeCircle;                                                               //大きい円
    [SerializeField]
    private Image imageSmallCircle;                                                               //小さい円
    [SerializeField]
    private Image imageYellowFlare;                                                               //黄色い光
    [SerializeField]
    private GameObject objEffectGroup;                                                            //エフェクト全体が入ってるオブジェクト
    [SerializeField]
    private Image imageWhiteFlare;                                                                //白い円のエフェクト
    [SerializeField]
    private Image imageWhiteMask;                                                                 //白くする背景

    [SerializeField]
    private Image imageMainChara;                                                                 //メインペットの画像
    [SerializeField]
    private List<CharaIcon> iconMaterialCharaList;                                                       //素材ペットのアイコン

    [SerializeField]
    private float animationWhiteInTime;                                                            //背景を白くする時間
    [SerializeField]
    private float animationIconFadeInTime;                                                         //アイコンをフェードインさせる時間
    [SerializeField]
    private float animationIconFadeDelayTime;                                                      //2個目以降のアイコンをフェードインさせる時間
    [SerializeField]
    private float animationIconMoveTime;                                                           //アイコンが吸い込まれる時間
    [SerializeField]
    private float animationFlareFadeInTime;                                                        //光をフェードインさせる時間
    [SerializeField]
    private float animationWhiteOutTime;                                                           //白く染っていく時間

    /// <summary>
    /// The number of materials drawn in Awake. It is also the number of icons animated and the
    /// count OnCompleteIconMove waits for.
    /// </summary>
    private int materialCount;
    /// <summary>
    /// Counts the icons that have finished their move to the main image.
    /// </summary>
    private int playedCount;

    /// <summary>
    /// The world position of the main image, captured once in Awake. Every icon tweens to this
    /// point.
    /// </summary>
    private Vector3 mainCharaPos = new Vector3();
    /// <summary>
    /// White with zero alpha. The alpha helpers below also set RGB to white, so any tint on these
    /// images is lost.
    /// </summary>
    private Color transparencyColor = new Color(1f,1f,1f,0f);
    private Color defaultColor = new Color(1f,1f,1f,1f);
    /// <summary>
    /// Set by PlayEvolutionAnimation. While it is true, releasing the left mouse button ends the
    /// effect.
    /// </summary>
    private bool isCanTap;
    private System.Action callback;

    void Awake()
    {
        // Stays hidden until every icon has finished moving.
        objEffectGroup.SetActive(false);
        imageWhiteFlare.color = transparencyColor;
        // Starts at 0.8 alpha, but PlayEvolutionAnimation tweens from 1, so the mask jumps to
        // fully opaque when playback begins.
        imageWhiteMask.color = new Color(1f, 1f, 1f, 0.8f);

        // Every slot is made transparent, including unused ones, and only the first materialCount
        // slots are ever faded in.
        foreach (var icon in iconMaterialCharaList)
        {
            icon
                .GetComponent<Image>().color = transparencyColor;
        }

        // 素材アイコンの初期化
        var charaIconInfo = new CharaIconInfo() { useRarity = false, useFavorite = false };
        foreach (var materialInfo in DataManager.Select_Pawn.MaterialCharaInfoForEvolution)
        {
            // materialCount doubles as the slot index, so the list needs at least as many icons as
            // there are materials.
            iconMaterialCharaList[materialCount].SetInfo(materialInfo.Key, charaIconInfo);
            materialCount++;
        }

        Vector2 ImgMainSize = imageMainChara.gameObject.GetComponent<RectTransform>().sizeDelta;
        imageMainChara.sprite = DLImage.GetSprite(DataManager.Select_Pawn.MainImageUrl, (int)ImgMainSize.x, (int)ImgMainSize.y);
        mainCharaPos = new Vector3(imageMainChara.gameObject.transform.position.x, imageMainChara.gameObject.transform.position.y, imageMainChara.gameObject.transform.position.z);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isCanTap)
        {
            // Mouse button 0 also reports touch releases, so a tap anywhere skips to the end.
            if (Input.GetMouseButtonUp(0))
            {
                OnCompleteWhiteOut();
            }
        }
    }


    public void SetCallback(System.Action callback)
    {
        // Replaces any earlier callback. It must be set before OnCompleteWhiteOut runs, or nothing
        // is notified.
        this.callback = callback;
    }

    public void PlayEvolutionAnimation()
    {
        isCanTap = true;

        imageWhiteMask.gameObject.SetActive(true);

        // Fades the mask alpha from 1 to 0 over animationWhiteInTime. It then calls
        // OnCompleteWhiteIn by name on this object.
        iTween.ValueTo(imageWhiteMask.gameObject, iTween.Hash(
            Constants.ITWEEN_PARAM_FROM, 1f,                                    //初期値
            Constants.ITWEEN_PARAM_TO, 0f,                                      //終了値
            Constants.ITWEEN_PARAM_TIME, animationWhiteInTime,                  //アニメーション時間
            Constants.ITWEEN_PARAM_ON_UPDATE, new System.Action<object>((newValue) => OnUpdateImageAlpha(imageWhiteMask, (float)newValue)),		//アルファ値が更新されたときにカラーを更新
            Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject,
            Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteWhiteIn",
            Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
            ));
    }


    public void OnCompleteWhiteIn()
    {
        // Each icon's delay is its index times animationIconFadeDelayTime. With 0.2 s, the third
        // icon (i = 2) starts at 0.4 s. With zero materials no tween starts, so the chain stops
        // here and only a tap ends the effect.
        for (int i = 0; i < materialCount; i++)
        {
            // Declared inside the loop, so each lambda and each oncomplete parameter refers to its
            // own icon.
            var icon = iconMaterialCharaList[i];
            iTween.ValueTo(icon.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 0f,                                       //初期値
                Constants.ITWEEN_PARAM_TO, 1f,                                         //終了値
                Constants.ITWEEN_PARAM_TIME, animationIconFadeInTime,                  //アニメーション時間
                Constants.ITWEEN_PARAM_DELAY, animationIconFadeDelayTime * i,
                Constants.ITWEEN_PARAM_ON_UPDATE, new System.Action<object>((newValue) => OnUpdateImageAlpha(icon.gameObject.GetComponent<Image>(), (float)newValue)),		//アルファ値が更新されたときにカラーを更新
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteIconFadeIn",
                Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, icon.gameObject,
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
                ));
        }
    }

    public void OnUpdateImageAlpha(Image image, float value)
    {
        // Replaces the whole color, not just alpha.
        image.color = new Color(1f, 1f, 1f, value);
    }

    public void OnUpdateObjAlpha(GameObject obj, float value)
    {
        // Changes every Image on the object and on all of its descendants at once.
        ChangeColorOfAllImage(obj, new Color(1f, 1f, 1f, value));
    }

    public void OnCompleteIconFadeIn(GameObject obj)
    {
        // Move, fade and scale share animationIconMoveTime. Only the ScaleTo below reports
        // completion, so OnCompleteIconMove runs once per icon.
        iTween.MoveTo(obj, iTween.Hash(
            Constants.ITWEEN_PARAM_X, mainCharaPos.x,                            //移動先
            Constants.ITWEEN_PARAM_Y, mainCharaPos.y,                            //移動先
            Constants.ITWEEN_PARAM_Z, mainCharaPos.z,                            //移動先
            Constants.ITWEEN_PARAM_TIME, animationIconMoveTime                   //アニメーション時間
            ));

        iTween.ValueTo(obj, iTween.Hash(
            Constants.ITWEEN_PARAM_FROM, 1f,                                    //初期値
            Constants.ITWEEN_PARAM_TO, 0f,                                      //終了値
            Constants.ITWEEN_PARAM_TIME, animationIconMoveTime,                 //アニメーション時間
            Constants.ITWEEN_PARAM_ON_UPDATE, new System.Action<object>((newValue) => OnUpdateImageAlpha(obj.GetComponent<Image>(), (float)newValue)),		//アルファ値が更新されたときにカラーを更新
            Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
            ));

        iTween.ScaleTo(obj, iTween.Hash(
             Constants.ITWEEN_PARAM_X, 0.1f,                                    //終了値
             Constants.ITWEEN_PARAM_Y, 0.1f,                                    //終了値
             Constants.ITWEEN_PARAM_TIME, animationIconMoveTime,                //アニメーション時間
            Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteIconMove",  //OnCompleteIconMoveを呼ぶ
             Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj,
             Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
            ));
    }

    public void OnCompleteIconMove(GameObject obj)
    {
        // With 3 materials, the first two arrivals return early, and only the third goes on to
        // show the effects.
        playedCount++;
        obj.SetActive(false);

        if (playedCount < materialCount)
        {
            return;
        }

        //エフェクトを表示
        objEffectGroup.SetActive(true);
        // Reset to transparent right after activation, so the group does not flash at full alpha
        // before the fade starts.
        ChangeColorOfAllImage(objEffectGroup, transparencyColor);
        iTween.ValueTo(objEffectGroup, iTween.Hash(
            Constants.ITWEEN_PARAM_FROM, 0f,                                       //初期値
            Constants.ITWEEN_PARAM_TO, 1f,                                         //終了値
            Constants.ITWEEN_PARAM_TIME, animationFlareFadeInTime,                  //アニメーション時間
            Constants.ITWEEN_PARAM_ON_UPDATE, new System.Action<object>((newValue) => OnUpdateObjAlpha(objEffectGroup , (float)newValue)),		//アルファ値が更新されたときにカラーを更新
            Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
            ));
        // ScaleFrom starts the object at 0.1 and grows it back to its current scale over the same
        // time as the fade.
        iTween.ScaleFrom(objEffectGroup, iTween.Hash(
            Constants.ITWEEN_PARAM_X, 0.1f,
            Constants.ITWEEN_PARAM_Y, 0.1f,
            Constants.ITWEEN_PARAM_TIME, animationFlareFadeInTime
            ));

        //アイコンが全て吸い込まれた際に白い円を拡大させる
        imageWhiteFlare.gameObject.SetActive(true);
        // Cleared again before its fade, matching the effect group.
        imageWhiteFlare.color = transparencyColor;
        iTween.ValueTo(imageWhiteFlare.gameObject, iTween.Hash(
            Constants.ITWEEN_PARAM_FROM, 0f,                                       //初期値
            Constants.ITWEEN_PARAM_TO, 1f,                                         //終了値
            Constants.ITWEEN_PARAM_TIME, animationFlareFadeInTime,                  //アニメーション時間
            Constants.ITWEEN_PARAM_ON_UPDATE, new System.Action<object>((newValue) => OnUpdateObjAlpha(imageWhiteFlare.gameObject, (float)newValue)),		//アルファ値が更新されたときにカラーを更新
            Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
            ));
        // Only this tween's completion moves the sequence on, to OnCompleteFlareFadeIn.
        iTween.ScaleFrom(imageWhiteFlare.gameObject, iTween.Hash(
            Constants.ITWEEN_PARAM_X, 0.1f,
            Constants.ITWEEN_PARAM_Y, 0.1f,
            Constants.ITWEEN_PARAM_TIME, animationFlareFadeInTime,                       //アニメーション時間
            Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFlareFadeIn",           //OnCompleteFlareFadeInを呼ぶ
            Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
            ));
    }

    /// <summary>
    /// Grows the flare to 4x over animationWhiteOutTime, so the screen turns white before
    /// OnCompleteWhiteOut runs.
    /// </summary>
    public void OnCompleteFlareFadeIn()
    {
        //白い円を大きくしていき、完全に白くする。
        iTween.ScaleTo(imageWhiteFlare.gameObject, iTween.Hash(
            Constants.ITWEEN_PARAM_X, 4f,                                      //終了値
            Constants.ITWEEN_PARAM_Y, 4f,                                      //終了値
            Constants.ITWEEN_PARAM_TIME, animationWhiteOutTime,                //アニメーション時間
            Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteWhiteOut",  //OnCompleteWhiteOutを呼ぶ
            Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
            ));
    }

    public void OnCompleteWhiteOut()
    {
        // Running tweens are halted first, so a tap partway through cuts the chain off before the
        // callback and Destroy.
        StopITween();
        if (callback != null)
        {
            callback();
        }
        // Empties iTween's shared static tween list, which covers every tween, not only the ones
        // on this object.
        iTween.tweens.Clear();
        Destroy(this.gameObject);
    }

    private void StopITween()
    {
        // Each object is stopped only when it has an iTween component attached.
        if (imageWhiteMask.gameObject.GetComponent<iTween>() != null)
        {
            iTween.Stop(imageWhiteMask.gameObject);
        }
        if (imageWhiteFlare.gameObject.GetComponent<iTween>() != null)
        {
            iTween.Stop(imageWhiteFlare.gameObject);
        }
        if (objEffectGroup.GetComponent<iTween>() != null)
        {
            iTween.Stop(objEffectGroup);
        }

        foreach (var icon in iconMaterialCharaList)
        {
            if (icon.gameObject.GetComponent<iTween>() != null)
            {
                iTween.Stop(icon.gameObject);
            }
        }
    }


    /// <summary> 
    /// 指定したGameObject以下の全てのImageのカラーを変える。
    /// </summary>
    public void ChangeColorOfAllImage(GameObject targetObject, Color color)
    {

        // Reads Images on this object only. The loop below recurses depth-first into every child
        // to reach the rest of the hierarchy.
        Image[] TargetImages = targetObject.GetComponents<Image>();
        foreach (Image TargetImage in TargetImages)
        {
            TargetImage.color = color;
        }


        for (int i = 0; i < targetObject.transform.childCount; i++)
        {
            ChangeColorOfAllImage(targetObject.transform.GetChild(i).gameObject, color);
        }
    }

}
