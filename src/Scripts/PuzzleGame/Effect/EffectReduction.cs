/*
 * Plays a one-shot shield effect over either the enemy or the player character side and then
 * destroys itself. A public Play method sizes the back light and shield for that side, starts that
 * side's star particles, and fades and scales both images in. A MoveTo tween with no target
 * coordinates acts as a timer that calls OnCompleteFadeInAnimation after the fade-in time. That
 * handler stops the particles and fades both images out, and a second timer calls
 * OnCompleteAnimation, which runs the stored callback and destroys the object, so each instance
 * plays one effect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
  public class EffectReduction : MonoBehaviour
  {
    [SerializeField] private Image imageBackLight;
    [SerializeField] private Image imageShield;
    [SerializeField] private ParticleSystem enemyParticleStar;
    [SerializeField] private ParticleSystem charaParticleStar;

    [SerializeField, Header("アニメーションフェードイン時間")] private float animationFadeInTime = 1.5f;
    /// <summary>
    /// Shield alpha reaches 1 after this time (1 s by default), while its scale tween still runs
    /// for animationFadeInTime (1.5 s), so the shield is fully opaque before it stops shrinking.
    /// </summary>
    [SerializeField, Header("盾のアニメーションフェードイン時間")] private float animationShieldFadeInTime = 1f;
    [SerializeField, Header("アニメーション遅延時間")] private float animationDelayTime = 0.1f;
    [SerializeField, Header("アニメーションフェードアウト時間")] private float animationFadeOutTime = 1f;

    /// <summary>
    /// Scale factor the back light grows from, relative to its current scale; 0.1 starts it at a
    /// tenth of its size.
    /// </summary>
    [SerializeField, Header("光の初期サイズ倍率")] private float initBacklightSize = 0.1f;
    [SerializeField, Header("敵側の光のサイズ")] private Vector2 enemyBacklightSize = new Vector2(330f, 330f);
    [SerializeField, Header("味方側の光のサイズ")] private Vector2 charaBacklightSize = new Vector2(165f, 165f);

    /// <summary>
    /// The shield starts larger and shrinks: at 1.5 it begins half again its laid-out scale and
    /// settles back over animationFadeInTime.
    /// </summary>
    [SerializeField, Header("盾の初期サイズ倍率")] private float initShieldSize = 1.5f;
    [SerializeField, Header("敵側の盾のサイズ")] private Vector2 enemyShieldSize = new Vector2(156f, 170f);
    [SerializeField, Header("味方側の盾のサイズ")] private Vector2 charaShieldSize = new Vector2(78f, 85f);

    /// <summary>
    /// Only the alpha is changed anywhere in this class; RGB stays white, so each image keeps its
    /// sprite's colours.
    /// </summary>
    Color transparencyColor = new Color(1f, 1f, 1f, 0f);
    Color defaultColor = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Set by each Play call and read once in OnCompleteAnimation; a second Play before completion
    /// replaces the first callback.
    /// </summary>
    System.Action callback;

    /// <summary>
    /// Images start hidden and fully transparent, and any particle system already playing is
    /// stopped, so nothing shows until a Play method runs.
    /// </summary>
    void Awake()
    {
      imageBackLight.gameObject.SetActive(false);
      imageBackLight.color = transparencyColor;
      imageShield.gameObject.SetActive(false);
      imageShield.color = transparencyColor;

      if (enemyParticleStar.isPlaying) 
      {
        enemyParticleStar.Stop();
      }

      if (charaParticleStar.isPlaying) 
      {
        charaParticleStar.Stop();
      }
    }

    void Start()
    {
    }

    void Update()
    {

    }

    /// <summary>
    /// Sizes are set before the object is activated and the tweens start, so the scale tweens work
    /// on the enemy sizes. With default times the callback fires about 1.5 s fade-in + 0.1 s delay
    /// + 1.0 s fade-out = 2.6 s after this call.
    /// </summary>
    public void PlayEnemyReduction(System.Action callback = null)
    {
      this.callback = callback;
      imageBackLight.gameObject.GetComponent<RectTransform>().sizeDelta = enemyBacklightSize;
      imageShield.gameObject.GetComponent<RectTransform>().sizeDelta = enemyShieldSize;
      gameObject.SetActive(true);

      enemyParticleStar.Play();
      PlayBackLightAnimation();
      PlayShieldAnimation();

      // No position is passed, so this tween only waits animationFadeInTime and then sends
      // OnCompleteFadeInAnimation by name to this object.
      iTween.MoveTo(gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_TIME, animationFadeInTime,
        Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeInAnimation",
        Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
      ));
    }

    /// <summary>
    /// Same sequence as PlayEnemyReduction with the character sizes and particles; the defaults are
    /// half the enemy sizes (165 against 330 for the light).
    /// </summary>
    public void PlayCharaReduction(System.Action callback = null)
    {
      this.callback = callback;
      imageBackLight.gameObject.GetComponent<RectTransform>().sizeDelta = charaBacklightSize;
      imageShield.gameObject.GetComponent<RectTransform>().sizeDelta = charaShieldSize;
      gameObject.SetActive(true);

      charaParticleStar.Play();
      PlayBackLightAnimation();
      PlayShieldAnimation();

      iTween.MoveTo(gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_TIME, animationFadeInTime,
        Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeInAnimation",
        Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
      ));
    }

    private void PlayBackLightAnimation()
    {
      imageBackLight.gameObject.SetActive(true);
      // Alpha goes 0 to 1 through the delegate on each update; the lambda captures the image so
      // OnUpDateAlpha knows which one to paint.
      iTween.ValueTo(imageBackLight.gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_FROM, 0f,
        Constants.ITWEEN_PARAM_TO, 1f,
        Constants.ITWEEN_PARAM_TIME, animationFadeInTime,
        Constants.ITWEEN_PARAM_ON_UPDATE, (System.Action<object>)(
        (object newValue) =>
          {
            OnUpDateAlpha(imageBackLight, (float)newValue);
          }),
        Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
      ));
      // ScaleFrom sets the x and y scale to initBacklightSize and tweens back to the current
      // scale, so the light grows while it fades in.
      iTween.ScaleFrom(imageBackLight.gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_X, initBacklightSize,
        Constants.ITWEEN_PARAM_Y, initBacklightSize,
        Constants.ITWEEN_PARAM_TIME, animationFadeInTime
      ));
    }

    private void PlayShieldAnimation()
    {
      imageShield.gameObject.SetActive(true);

      iTween.ValueTo(imageShield.gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_FROM, 0f,
        Constants.ITWEEN_PARAM_TO, 1f,
        Constants.ITWEEN_PARAM_TIME, animationShieldFadeInTime,
        Constants.ITWEEN_PARAM_ON_UPDATE, (System.Action<object>)(
        (object newValue) =>
          {
            OnUpDateAlpha(imageShield, (float)newValue);
          }),
        Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
      ));

      iTween.ScaleFrom(imageShield.gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_X, initShieldSize,
        Constants.ITWEEN_PARAM_Y, initShieldSize,
        Constants.ITWEEN_PARAM_TIME, animationFadeInTime
      ));
    }

    /// <summary>
    /// Sets alpha only; for example, value 0.25 gives a white tint at quarter opacity.
    /// </summary>
    public void OnUpDateAlpha(Image image, float value)
    {
      image.color = new Color(1f, 1f, 1f, value);
    }

    /// <summary>
    /// Both particle systems are checked, so this stops whichever side was played; both images then
    /// fade from 1 to 0 after animationDelayTime.
    /// </summary>
    public void OnCompleteFadeInAnimation()
    {
      if (enemyParticleStar.isPlaying) 
      {
        enemyParticleStar.Stop();
      }

      if (charaParticleStar.isPlaying) 
      {
        charaParticleStar.Stop();
      }

      iTween.ValueTo(imageBackLight.gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_FROM, 1f,
        Constants.ITWEEN_PARAM_TO, 0f,
        Constants.ITWEEN_PARAM_TIME, animationFadeOutTime,
        Constants.ITWEEN_PARAM_DELAY, animationDelayTime,
        Constants.ITWEEN_PARAM_ON_UPDATE, (System.Action<object>)(
        (object newValue) =>
          {
            OnUpDateAlpha(imageBackLight, (float)newValue);
          }),
        Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
      ));

      iTween.ValueTo(imageShield.gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_FROM, 1f,
        Constants.ITWEEN_PARAM_TO, 0f,
        Constants.ITWEEN_PARAM_TIME, animationFadeOutTime,
        Constants.ITWEEN_PARAM_DELAY, animationDelayTime,
        Constants.ITWEEN_PARAM_ON_UPDATE, (System.Action<object>)(
        (object newValue) =>
          {
            OnUpDateAlpha(imageShield, (float)newValue);
          }),
        Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
      ));

      // Timer with the same delay and time as the fade-out, so OnCompleteAnimation runs as both
      // images reach alpha 0 (0.1 s plus 1 s by default).
      iTween.MoveTo(gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_TIME, animationFadeOutTime,
        Constants.ITWEEN_PARAM_DELAY, animationDelayTime,
        Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteAnimation",
        Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
      ));
    }

    /// <summary>
    /// The callback runs before Destroy, and Unity defers the destruction to the end of the frame,
    /// so the caller can still read this object.
    /// </summary>
    public void OnCompleteAnimation()
    {
      if (callback != null)
      {
        callback();
      }
      
      Destroy(gameObject);
    }
  }
}
