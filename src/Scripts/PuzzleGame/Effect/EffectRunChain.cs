/*
 * Plays a chain effect on the enemy or player character side and then destroys itself. A Start
 * method sizes two chain images and a mask for that side, records each chain's current world
 * position, and uses MoveFrom to slide each chain in from an offset back to that position, the
 * right one after a delay. Each chain turns opaque through OnStartSeal as its own move begins. A
 * position-less MoveTo timer calls OnCompleteMove after both moves finish, which fades the chains
 * out and sets another timer for OnCompleteFadeOut; that step runs the stored callback and
 * destroys the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
  public class EffectRunChain : MonoBehaviour
  {
    [SerializeField] private Image imageChainLeft;
    [SerializeField] private Image imageChainRight;
    [SerializeField] private Image imageMask;

    [SerializeField, Header("アニメーションフェードイン時間")] private float animationFadeInTime = 0.5f;
    [SerializeField, Header("敵の鎖の初期X位置")] private float enemyInitXPosDif = 1f;
    [SerializeField, Header("敵の鎖の初期Y位置")] private float enemyInitYPosDif = 1f;
    [SerializeField, Header("味方の鎖の初期X位置")] private float charaInitXPosDif = 1f;
    [SerializeField, Header("味方の鎖の初期Y位置")] private float charaInitYPosDif = 1f;
    /// <summary>
    /// Delay before the right chain starts; it also lengthens the first timer, since the right
    /// chain ends last at animationFadeInTime + this value (0.5 + 0.3 = 0.8 s by default).
    /// </summary>
    [SerializeField, Header("左右の鎖の時間差")] private float animationChainDelayTime = 0.3f;
    [SerializeField, Header("アニメーションフェードアウト時間")] private float animationFadeOutTime = 0.5f;
    /// <summary>
    /// Wait between the chains settling and their fade-out starting.
    /// </summary>
    [SerializeField, Header("アニメーションフェードアウト時の待機時間")] private float animationFadeOutDelayTime = 0.3f;

    [SerializeField, Header("敵の鎖サイズ")] private Vector2 enemyChainSize = new Vector2(192f, 192f);
    [SerializeField, Header("味方の鎖サイズ")] private Vector2 charaChainSize = new Vector2(192f, 192f);
    [SerializeField, Header("敵のマスクのサイズ")] private Vector2 enemyMaskSize = new Vector2(160f, 160f);
    [SerializeField, Header("味方のマスクのサイズ")] private Vector2 charaMaskSize = new Vector2(160f, 160f);

    Color transparentColor = new Color(1f, 1f, 1f, 0f);
    Color defaultColor = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Stored by each Start call and invoked once in OnCompleteFadeOut; a later Start call
    /// overwrites it.
    /// </summary>
    System.Action callback;

    /// <summary>
    /// Chains begin transparent and inactive and the whole effect hides itself; only the Start
    /// methods turn it back on.
    /// </summary>
    void Awake()
    {
      imageChainLeft.color = transparentColor;
      imageChainLeft.gameObject.SetActive(false);
      imageChainRight.color = transparentColor;
      imageChainRight.gameObject.SetActive(false);
      gameObject.SetActive(false);
    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Offsets are in world units, because transform.position is world space: with defaults 1 and 1
    /// the left chain starts 1 left and 1 below its resting point and the right chain 1 right and 1
    /// below, so they swing in from the lower corners.
    /// </summary>
    public void StartEffectSealEnemy(System.Action callback = null)
    {
      imageChainLeft.gameObject.GetComponent<RectTransform>().sizeDelta = enemyChainSize;
      imageChainRight.gameObject.GetComponent<RectTransform>().sizeDelta = enemyChainSize;
      imageMask.gameObject.GetComponent<RectTransform>().sizeDelta = enemyMaskSize;

      this.callback = callback;

      // Positions are read before any tween runs; MoveFrom jumps to the offset start and tweens
      // back to these points.
      Vector3 leftPosition = imageChainLeft.transform.position;
      Vector3 rightPosition = imageChainRight.transform.position;

      gameObject.SetActive(true);

      imageChainLeft.gameObject.SetActive(true);
      imageChainRight.gameObject.SetActive(true);

      // iTween passes this image to OnStartSeal when the move begins, so the chain becomes opaque
      // only then.
      iTween.MoveFrom(imageChainLeft.gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_X, leftPosition.x - enemyInitXPosDif,
        Constants.ITWEEN_PARAM_Y , leftPosition.y - enemyInitYPosDif,
        Constants.ITWEEN_PARAM_TIME, animationFadeInTime,
        Constants.ITWEEN_PARAM_ON_START, "OnStartSeal",
        Constants.ITWEEN_PARAM_ON_START_PARAMS, imageChainLeft,
        Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject
      ));
      // The right chain waits animationChainDelayTime first, so it stays transparent until its own
      // move starts.
      iTween.MoveFrom(imageChainRight.gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_X, rightPosition.x + enemyInitXPosDif,
        Constants.ITWEEN_PARAM_Y, rightPosition.y - enemyInitYPosDif,
        Constants.ITWEEN_PARAM_TIME, animationFadeInTime,
        Constants.ITWEEN_PARAM_DELAY, animationChainDelayTime,
        Constants.ITWEEN_PARAM_ON_START, "OnStartSeal",
        Constants.ITWEEN_PARAM_ON_START_PARAMS, imageChainRight,
        Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject
      ));

      // No position is passed, so this only waits until both chain moves have ended before calling
      // OnCompleteMove.
      iTween.MoveTo(gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_TIME, animationFadeInTime + animationChainDelayTime,
        Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteMove",
        Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
      ));
    }

    /// <summary>
    /// Same flow as StartEffectSealEnemy with the chara sizes and offsets; the defaults of both
    /// sides are equal, so only Inspector values set them apart.
    /// </summary>
    public void StartEffectSealChara(System.Action callback = null)
    {
      imageChainLeft.gameObject.GetComponent<RectTransform>().sizeDelta = charaChainSize;
      imageChainRight.gameObject.GetComponent<RectTransform>().sizeDelta = charaChainSize;
      imageMask.gameObject.GetComponent<RectTransform>().sizeDelta = charaMaskSize;

      this.callback = callback;

      Vector3 leftPosition = imageChainLeft.transform.position;
      Vector3 rightPosition = imageChainRight.transform.position;

      gameObject.SetActive(true);

      imageChainLeft.gameObject.SetActive(true);
      imageChainRight.gameObject.SetActive(true);

      iTween.MoveFrom(imageChainLeft.gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_X, leftPosition.x - charaInitXPosDif,
        Constants.ITWEEN_PARAM_Y , leftPosition.y - charaInitYPosDif,
        Constants.ITWEEN_PARAM_TIME, animationFadeInTime,
        Constants.ITWEEN_PARAM_ON_START, "OnStartSeal",
        Constants.ITWEEN_PARAM_ON_START_PARAMS, imageChainLeft,
        Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject
      ));
      iTween.MoveFrom(imageChainRight.gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_X, rightPosition.x + charaInitXPosDif,
        Constants.ITWEEN_PARAM_Y, rightPosition.y - charaInitYPosDif,
        Constants.ITWEEN_PARAM_TIME, animationFadeInTime,
        Constants.ITWEEN_PARAM_DELAY, animationChainDelayTime,
        Constants.ITWEEN_PARAM_ON_START, "OnStartSeal",
        Constants.ITWEEN_PARAM_ON_START_PARAMS, imageChainRight,
        Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject
      ));

      iTween.MoveTo(gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_TIME, animationFadeInTime + animationChainDelayTime,
        Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteMove",
        Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
      ));
    }

    /// <summary>
    /// Called by name at move start with the image from the start params; sets full opacity.
    /// </summary>
    public void OnStartSeal(Image image)
    {
      GFTLog.D("OnStart", true);
      image.color = defaultColor;
    }

    /// <summary>
    /// Changes alpha only; for example, 0.5 leaves the chain white-tinted at half opacity.
    /// </summary>
    public void OnUpdateAlpha(Image image, float value)
    {
      image.color = new Color(1f, 1f, 1f, value);
    }

    /// <summary>
    /// Both chains fade from 1 to 0 over animationFadeOutTime after animationFadeOutDelayTime, and
    /// the timer below uses the same delay and time, so OnCompleteFadeOut fires as they reach 0:
    /// about 0.8 + 0.3 + 0.5 = 1.6 s after Start with defaults.
    /// </summary>
    public void OnCompleteMove()
    {
      iTween.ValueTo(imageChainLeft.gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_FROM, 1f,
        Constants.ITWEEN_PARAM_TO, 0f,
        Constants.ITWEEN_PARAM_TIME, animationFadeOutTime,
        Constants.ITWEEN_PARAM_DELAY, animationFadeOutDelayTime,
        Constants.ITWEEN_PARAM_ON_UPDATE, (System.Action<object>)(
        (object newValue) =>
          {
            OnUpdateAlpha(imageChainLeft, (float)newValue);
          }),
        Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
      ));

      iTween.ValueTo(imageChainRight.gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_FROM, 1f,
        Constants.ITWEEN_PARAM_TO, 0f,
        Constants.ITWEEN_PARAM_TIME, animationFadeOutTime,
        Constants.ITWEEN_PARAM_DELAY, animationFadeOutDelayTime,
        Constants.ITWEEN_PARAM_ON_UPDATE, (System.Action<object>)(
        (object newValue) =>
          {
            OnUpdateAlpha(imageChainRight, (float)newValue);
          }),
        Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
      ));

      iTween.MoveTo(gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_TIME, animationFadeOutTime,
        Constants.ITWEEN_PARAM_DELAY, animationFadeOutDelayTime,
        Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeOut",
        Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
      ));
    }

    /// <summary>
    /// The callback runs before Destroy, which Unity defers to the end of the frame.
    /// </summary>
    public void OnCompleteFadeOut()
    {
      if (callback != null) 
      {
        callback();
      }

      Destroy(gameObject);
    }
  }
}
