/*
 * Plays a reveal in which four light images grow, an orb fades out and an icon grows and fades in,
 * after which the lights fade and this effect object destroys itself. The steps chain through
 * iTween completion callbacks in the order PlayOpenAnimation, OnCompleteLightScaleIn,
 * OnCompleteIconFadeIn and OnCompleteLightFadeOut. The orb, icon and callback are kept in fields
 * between these steps. With the initial timings the sequence lasts about 2.2 seconds: 0.5 s for
 * the lights, a 0.2 s delay plus 1.0 s for the icon, and 0.5 s for the fade-out.
 */
using Dorroto.PriveFenClient.PuzzleGame;
using StansAssets.Animation;
using System;
using UnityEngine;
using UnityEngine.UI;

public class EffectOpenPawn : MonoBehaviour {

    [SerializeField]
    private Image imageOrangeBackLight;

    [SerializeField]
    private Image imageOrangeFlare;

    [SerializeField]
    private Image imageYellowBackLight;

    [SerializeField]
    private Image imageWhiteLight;

    private GameObject objOrb;

    private GameObject objIcon;

    private Action callback;

	#region Animation Parameter

    /// <summary>
    /// Starting scale for the lights; ScaleFrom jumps to this value and grows back to each object's
    /// own scale.
    /// </summary>
    [SerializeField]
    private float initBackLightSize = 0.1f;

    [SerializeField]
    private float animationBackLightScaleInTime = 0.5f; // 光が拡大していくのにかかる時間

    [SerializeField]
    private float animationOrbFadeOutTime = 0.5f;

    /// <summary>
    /// Starting scale for the icon; its growth runs alongside its alpha fade-in.
    /// </summary>
    [SerializeField]
    private float initIconSize = 0.1f;

    [SerializeField]
    private float animationIconFadeInTime = 1.0f; // 光が拡大してオーブに隠れていたアイコンが出てくるのにかかる時間

    [SerializeField]
    private float animationIconFadeInDelayTime = 0.2f; // 光が拡大してオーブがフェードアウトしてオブジェクトが現れるのにかかる遅延時間

    [SerializeField]
    private float animationBackLightFadeOutTime = 0.5f; // 光がフェードアウトしていなくなるのにかかる時間

    /// <summary>
    /// Alpha 0 hides the icon's images before it is switched on, so it can't flash before the
    /// lights cover it.
    /// </summary>
    Color transparencyColor = new Color (1f, 1f, 1f, 0f);
    Color defaultColor = new Color (1f, 1f, 1f, 1f);

	#endregion

    #region Base Method

    private void Awake()
    {
        // The lights stay hidden until PlayOpenAnimation turns them on.
        imageOrangeBackLight.gameObject.SetActive(false);
        imageOrangeFlare.gameObject.SetActive(false);
        imageYellowBackLight.gameObject.SetActive(false);
        imageWhiteLight.gameObject.SetActive(false);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    #endregion

    // 光が拡大してオーブがフェードアウトしアイコンが現れるアニメーション
    public void PlayOpenAnimation(GameObject objOrb, GameObject objIcon, Action callback = null) {
        // Stored because the later steps are called by name with no arguments and must find the
        // orb, icon and callback here.
        this.objOrb = objOrb;
        this.objIcon = objIcon;
        this.callback = callback;

        this.objOrb.SetActive(true);
        this.objIcon.SetActive (false);

        // The icon stays inactive and transparent until the lights finish growing.
        GameUtil.ChangeColorOfAllImage (objIcon, transparencyColor);

        imageOrangeBackLight.gameObject.SetActive(true);
        imageOrangeFlare.gameObject.SetActive(true);
        imageYellowBackLight.gameObject.SetActive(true);
        imageWhiteLight.gameObject.SetActive(true);

        iTween.ScaleFrom(imageOrangeBackLight.gameObject, iTween.Hash(Constants.ITWEEN_PARAM_X, initBackLightSize, Constants.ITWEEN_PARAM_Y, initBackLightSize, Constants.ITWEEN_PARAM_TIME, animationBackLightScaleInTime));
        iTween.ScaleFrom(imageOrangeFlare.gameObject, iTween.Hash(Constants.ITWEEN_PARAM_X, initBackLightSize, Constants.ITWEEN_PARAM_Y, initBackLightSize, Constants.ITWEEN_PARAM_TIME, animationBackLightScaleInTime));
        iTween.ScaleFrom(imageYellowBackLight.gameObject, iTween.Hash(Constants.ITWEEN_PARAM_X, initBackLightSize, Constants.ITWEEN_PARAM_Y, initBackLightSize, Constants.ITWEEN_PARAM_TIME, animationBackLightScaleInTime));
        // Only the white light's tween carries a completion handler; all four tweens share one
        // time, so this single callback marks the end of the scale-in.
        iTween.ScaleFrom(imageWhiteLight.gameObject, iTween.Hash(Constants.ITWEEN_PARAM_X, initBackLightSize, Constants.ITWEEN_PARAM_Y, initBackLightSize, Constants.ITWEEN_PARAM_TIME, animationBackLightScaleInTime, Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteLightScaleIn", Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
    }

    public void OnCompleteLightScaleIn() {

        objIcon.SetActive (true);

        // The orb's alpha runs from 1 to 0 through the per-step lambda, which recolours the orb's
        // images at each step.
        iTween.ValueTo(objOrb, iTween.Hash(Constants.ITWEEN_PARAM_FROM, 1.0f, Constants.ITWEEN_PARAM_TO, 0.0f, Constants.ITWEEN_PARAM_TIME, animationOrbFadeOutTime, Constants.ITWEEN_PARAM_ON_UPDATE, new Action<object>((newValue) => { OnUpdateObjAlpha(objOrb, (float)newValue); }), Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));

        // The icon's scale and alpha tweens share a delay and time, so they end together; only the
        // scale tween continues to the next step.
        iTween.ScaleFrom(objIcon, iTween.Hash(Constants.ITWEEN_PARAM_X, initIconSize, Constants.ITWEEN_PARAM_Y, initIconSize, Constants.ITWEEN_PARAM_TIME, animationIconFadeInTime, Constants.ITWEEN_PARAM_DELAY, animationIconFadeInDelayTime, Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteIconFadeIn", Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
        iTween.ValueTo(objIcon, iTween.Hash(Constants.ITWEEN_PARAM_FROM, 0.0f, Constants.ITWEEN_PARAM_TO, 1.0f, Constants.ITWEEN_PARAM_TIME, animationIconFadeInTime, Constants.ITWEEN_PARAM_DELAY, animationIconFadeInDelayTime, Constants.ITWEEN_PARAM_ON_UPDATE, new Action<object>((newValue) => { OnUpdateObjAlpha(objIcon, (float)newValue); }), Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));

    }

    public void OnUpdateObjAlpha(GameObject obj, float value) {
        GameUtil.ChangeColorOfAllImage (obj, new Color (1f, 1f, 1f, value));
    }

    public void OnCompleteIconFadeIn() {
        // Tweens a plain value on this object. OnUpdateLightAlpha applies each step to the four
        // lights, and OnCompleteLightFadeOut runs when the value reaches 0.
        iTween.ValueTo(gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, 1.0f, Constants.ITWEEN_PARAM_TO, 0.0f, Constants.ITWEEN_PARAM_TIME, animationBackLightFadeOutTime, Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateLightAlpha", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject, Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteLightFadeOut", Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
    }

    public void OnUpdateLightAlpha(float value) {
        // White with the given alpha, so any colour the lights had before is replaced.
        Color color = new Color (1f, 1f, 1f, value);
        imageOrangeBackLight.color = color;
        imageOrangeFlare.color = color;
        imageYellowBackLight.color = color;
        imageWhiteLight.color = color;
    }

    public void OnCompleteLightFadeOut() {
        GFTLog.D ("OnCompleteLightFadeOut", true);
        // The callback runs before Destroy, and Unity destroys the object only at the end of the
        // frame, so the caller is told while this object still exists.
        if (callback != null) {
            GFTLog.D ("OnCompleteLightFadeOut callback.Invoke", true);
            callback.Invoke ();
        }
        Destroy (gameObject);
    }
}
