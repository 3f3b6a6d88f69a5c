/*
 * Plays a slash hit effect on the enemy or player character side and destroys itself when done. A
 * Start method sizes three glow images for that side, scales the whole object in, fades the glows
 * up through UpdateExplosionAlpha, and plays that side's slash particle system while setting a
 * flag. Update polls the flags each frame and, once the particle system has stopped, starts a
 * fade-out whose completion handler destroys the object. The effect's length therefore follows the
 * particle system rather than a fixed time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
  public class EffectSlash : MonoBehaviour
  {
    [SerializeField] private BasePuzzleController ctrl;
    [SerializeField] private Image imageRedLight;
    [SerializeField] private Image imageYellowExplosion;
    [SerializeField] private Image imageWhiteExplosion;
    [SerializeField] private Image imageSlashLarge;
    [SerializeField] private ParticleSystem particleEnemySlash;
    [SerializeField] private Image imageSlashSmall;
    [SerializeField] private ParticleSystem particleCharaSlash;

    [SerializeField, Header("")] private float initSowrdSize = 0.1f;
    [SerializeField, Header("")] private float animationFadeInTime = 0.2f;
    [SerializeField, Header("")] private float animationFadeOutTime = 0.2f;
    [SerializeField, Header("")] private Vector2 enemyRedRightSize = new Vector2(180f, 180f);
    [SerializeField, Header("")] private Vector2 charaRedRightSize = new Vector2(180f, 180f);
    [SerializeField, Header("")] private Vector2 enemyYellowExplosionSize = new Vector2(294f, 294f);
    [SerializeField, Header("")] private Vector2 charaYellowExplosionSize = new Vector2(294f, 294f);
    [SerializeField, Header("")] private Vector2 enemyWhiteExplosionSize = new Vector2(236f, 234f);
    [SerializeField, Header("")] private Vector2 charaWhiteExplosionSize = new Vector2(236f, 234f);

    Queue<GameObject> objSlashQueue = new Queue<GameObject>();
    /// <summary>
    /// Set when a side's particles start and cleared in Update once they stop, so each play
    /// triggers the fade-out once.
    /// </summary>
    bool isPlayedEnemy = false;
    bool isPlayedChara = false;

    /// <summary>
    /// Glows start transparent, and the object and both slash parts start inactive until a Start
    /// method runs.
    /// </summary>
    void Awake()
    {
      Color transparentColor = new Color(1f, 1f, 1f, 0f);
      imageRedLight.color = transparentColor;
      imageYellowExplosion.color = transparentColor;
      imageWhiteExplosion.color = transparentColor;
      gameObject.SetActive(false);

      imageSlashLarge.gameObject.SetActive(false);
      particleEnemySlash.gameObject.SetActive(false);
      if (particleEnemySlash.isPlaying) {
        particleEnemySlash.Stop();
      }
      imageSlashSmall.gameObject.SetActive(false);
      particleCharaSlash.gameObject.SetActive(false);
      if (particleCharaSlash.isPlaying) {
        particleCharaSlash.Stop();
      }
    }

    void Start()
    {
    }

    void Update()
    {
      // isStopped becomes true only after emission ends and every particle has died; clearing the
      // flag first keeps later frames from starting another fade.
      if (isPlayedEnemy && particleEnemySlash.isStopped) 
      {
        isPlayedEnemy = false;
        OnCompleteSlashAnime();
      }

      if (isPlayedChara && particleCharaSlash.isStopped) 
      {
        isPlayedChara = false;
        OnCompleteSlashAnime();
      }
    }

    public void StartEffectSlashEnemy()
    {
      // sizeDelta is a Vector2, so the z of each Vector3 is dropped.
      imageRedLight.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector3(enemyRedRightSize.x, enemyRedRightSize.y, 0f);
      imageYellowExplosion.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector3(enemyYellowExplosionSize.x, enemyYellowExplosionSize.y, 0f);
      imageWhiteExplosion.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector3(enemyWhiteExplosionSize.x, enemyWhiteExplosionSize.y, 0f);

      gameObject.SetActive(true);

      // Scales the whole effect from initSowrdSize (0.1) of its current x and y scale up to full
      // size over animationFadeInTime.
      iTween.ScaleFrom(gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_X, initSowrdSize,
        Constants.ITWEEN_PARAM_Y, initSowrdSize,
        Constants.ITWEEN_PARAM_TIME, animationFadeInTime
      ));
      // UpdateExplosionAlpha is called by name with each tween value from 0 to 1 over a fixed 0.2
      // s.
      iTween.ValueTo(gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_FROM, 0f,
        Constants.ITWEEN_PARAM_TO, 1f,
        Constants.ITWEEN_PARAM_TIME, 0.2f,
        Constants.ITWEEN_PARAM_ON_UPDATE, "UpdateExplosionAlpha",
        Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject
      ));

      particleEnemySlash.gameObject.SetActive(true);
      particleEnemySlash.Play();

      isPlayedEnemy = true;
    }

    public void StartEffectSlashChara()
    {
      imageRedLight.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector3(charaRedRightSize.x, charaRedRightSize.y, 0f);
      imageYellowExplosion.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector3(charaYellowExplosionSize.x, charaYellowExplosionSize.y, 0f);
      imageWhiteExplosion.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector3(charaWhiteExplosionSize.x, charaWhiteExplosionSize.y, 0f);

      gameObject.SetActive(true);

      iTween.ScaleFrom(gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_X, initSowrdSize,
        Constants.ITWEEN_PARAM_Y, initSowrdSize,
        Constants.ITWEEN_PARAM_TIME, animationFadeInTime
      ));
      // This fade-in uses animationFadeInTime, 0.2 s by default, the same length as the scale
      // tween above.
      iTween.ValueTo(gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_FROM, 0f,
        Constants.ITWEEN_PARAM_TO, 1f,
        Constants.ITWEEN_PARAM_TIME, animationFadeInTime,
        Constants.ITWEEN_PARAM_ON_UPDATE, "UpdateExplosionAlpha",
        Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject
      ));

      particleCharaSlash.gameObject.SetActive(true);
      particleCharaSlash.Play();

      isPlayedChara = true;
    }

    /// <summary>
    /// The three glows share one alpha, half the tween value, so they peak at 0.5; for example,
    /// value 0.6 gives alpha 0.3.
    /// </summary>
    public void UpdateExplosionAlpha(float value)
    {
      imageRedLight.color = new Color(1f, 1f, 1f, value * 0.5f);
      imageYellowExplosion.color = new Color(1f, 1f, 1f, value * 0.5f);
      imageWhiteExplosion.color = new Color(1f, 1f, 1f, value * 0.5f);
    }

    public void UpdateSlashAlpha(float value)
    {
    }

    public void OnCompleteSlash()
    {
      Destroy(objSlashQueue.Dequeue());

      if (objSlashQueue.Count == 0) {
        Destroy(gameObject);
      }
    }

    /// <summary>
    /// Reverses the glow fade from 1 to 0 over animationFadeOutTime, then OnCompleteFadeOut
    /// destroys the object; Update calls this only after the particles have stopped.
    /// </summary>
    public void OnCompleteSlashAnime()
    {
      iTween.ValueTo(gameObject, iTween.Hash(
        Constants.ITWEEN_PARAM_FROM, 1f,
        Constants.ITWEEN_PARAM_TO, 0f,
        Constants.ITWEEN_PARAM_TIME, animationFadeOutTime,
        Constants.ITWEEN_PARAM_ON_UPDATE, "UpdateExplosionAlpha",
        Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
        Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeOut",
        Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
      ));
    }

    public void OnCompleteFadeOut()
    {
      Destroy(gameObject);
    }
  }
}
