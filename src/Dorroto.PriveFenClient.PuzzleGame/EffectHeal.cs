/*
 * Plays a heal effect on a UI object: light Images fade in from transparent and grow from a start
 * scale while one of two particle systems plays, then the lights fade out and the object destroys
 * itself. PlayEnemyHeal or PlayCharaHeal picks a size set and a particle system, stores the
 * optional callback and starts the fade-in. An iTween MoveTo given only a time works as a timer,
 * and its completion calls OnCompleteFadeInAnimation. That method stops the particles, fades the
 * lights back out over animationFadeOutTime and chains a second timer to OnCompleteAnimation,
 * which runs the callback and then destroys the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	public class EffectHeal : MonoBehaviour
	{
        /// <summary>
        /// The three images stay hidden and fully transparent until a Play call shows them; each
        /// one's RectTransform size is set per side before it animates.
        /// </summary>
        [SerializeField]
        Image imageWhiteLight;

        [SerializeField]
        Image imagePinkCircle;

        [SerializeField]
        Image imagePinkLight;

        /// <summary>
        /// Only one of the two particle systems is started per effect, chosen by which Play method
        /// is called; both are stopped when the fade-in ends.
        /// </summary>
        [SerializeField]
        ParticleSystem enemyParticle;

        [SerializeField]
        ParticleSystem charaParticle;

        /// <summary>
        /// Set by each Play call and run once by OnCompleteAnimation just before the object is
        /// destroyed; a second Play call before then replaces the earlier callback.
        /// </summary>
        Action callback;

        /// <summary>
        /// 演出のフェードイン時間
        /// </summary>
        [Header("アニメーションフェードイン時間")]
        [SerializeField]
        float animationFadeInTime = 1.5f;

        /// <summary>
        /// 演出のフェードアウト時間
        /// </summary>
        [Header("アニメーションフェードアウト時間")]
        [SerializeField]
        float animationFadeOutTime = 0.5f;

        /// <summary>
        /// 白色の光の初期サイズ倍率
        /// </summary>
        [Header("白色の光の初期サイズ倍率")]
        [SerializeField]
        float initWhiteLight = 1.0f;

        /// <summary>
        /// 敵側の白色の光のサイズ
        /// </summary>
        [Header("敵側の白色の光のサイズ")]
        [SerializeField]
        Vector2 enemyWhiteLightSize = new Vector2(96, 96);

        /// <summary>
        /// 味方側の白色の光のサイズ
        /// </summary>
        [Header("味方側の白色の光のサイズ")]
        [SerializeField]
        Vector2 charaWhiteLightSize = new Vector2(96, 96);

        /// <summary>
        /// ピンク色のサークルの初期サイズ倍率
        /// </summary>
        [Header("ピンク色のサークルの初期サイズ倍率")]
        [SerializeField]
        float initPinkCircle = 0.1f;

        /// <summary>
        /// 敵側のピンク色のサークルのサイズ
        /// </summary>
        [Header("敵側のピンク色のサークルのサイズ")]
        [SerializeField]
        Vector2 enemyPinkCircleSize = new Vector2(152, 152);

        /// <summary>
        /// 味方側のピンク色のサークルのサイズ
        /// </summary>
        [Header("味方側のピンク色のサークルのサイズ")]
        [SerializeField]
        Vector2 charaPinkCircleSize = new Vector2(152, 152);

        /// <summary>
        /// ピンク色の光の初期サイズ倍率
        /// </summary>
        [Header("ピンク色の光の初期サイズ倍率")]
        [SerializeField]
        float initPinkLight = 0.1f;

        /// <summary>
        /// 敵側のピンク色の光のサイズ
        /// </summary>
        [Header("敵側のピンク色の光のサイズ")]
        [SerializeField]
        Vector2 enemyPinkLightSize = new Vector2(330, 330);

        /// <summary>
        /// 味方側のピンク色の光のサイズ
        /// </summary>
        [Header("味方側のピンク色の光のサイズ")]
        [SerializeField]
        Vector2 charaPinkLightSize = new Vector2(330, 330);

        /// <summary>
        /// Both colors keep RGB at white, so a tint set on an image is dropped and only the alpha
        /// changes during the fades.
        /// </summary>
        Color transparencyColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        Color defaultColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        // Use this for initialization
        void Awake()
		{
            // Each image starts hidden and at alpha 0, so nothing flashes at full opacity before
            // its fade-in tween begins.
            imageWhiteLight.gameObject.SetActive(false);
            imageWhiteLight.color = transparencyColor;

            imagePinkCircle.gameObject.SetActive(false);
            imagePinkCircle.color = transparencyColor;

            imagePinkLight.gameObject.SetActive(false);
            imagePinkLight.color = transparencyColor;

            // Stops a particle system that started on its own, so only a Play call starts the
            // effect.
            if (enemyParticle.isPlaying)
            {
                enemyParticle.Stop();
            }

            if (charaParticle.isPlaying)
            {
                charaParticle.Stop();
            }
        }
		
        // Use this for initialization
		void Start()
		{
        }
		
		// Update is called once per frame
		void Update()
		{

        }

        /// <summary>
        /// Sizes the lights with the enemy set, plays the enemy particles and fades in for
        /// animationFadeInTime; with the defaults the white light is 96x96, the circle 152x152 and
        /// the pink light 330x330.
        /// </summary>
        public void PlayEnemyHeal(Action callback = null)
        {
            this.callback = callback;

            imageWhiteLight.gameObject.GetComponent<RectTransform>().sizeDelta = enemyWhiteLightSize;
            imagePinkCircle.gameObject.GetComponent<RectTransform>().sizeDelta = enemyPinkCircleSize;
            imagePinkLight.gameObject.GetComponent<RectTransform>().sizeDelta = enemyPinkLightSize;

            // Activating comes before the particle Play, so if Awake first runs here its Stop
            // calls cannot cancel that Play.
            gameObject.SetActive(true);

            enemyParticle.Play();

            // Only the white and pink lights are animated; the pink circle keeps the hidden,
            // transparent state Awake gave it.
            PlayWhiteLightAnimation();
            PlayPinkLightAnimation();

            // No position is passed, so this tween only waits animationFadeInTime and then calls
            // OnCompleteFadeInAnimation on this object, in step with the light fade-ins.
            iTween.MoveTo(gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_TIME, animationFadeInTime,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeInAnimation",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
                ));
        }

        /// <summary>
        /// Same sequence as PlayEnemyHeal, using the chara size set and chara particle system.
        /// </summary>
        public void PlayCharaHeal(Action callback = null)
        {
            this.callback = callback;

            imageWhiteLight.gameObject.GetComponent<RectTransform>().sizeDelta = charaWhiteLightSize;
            imagePinkCircle.gameObject.GetComponent<RectTransform>().sizeDelta = charaPinkCircleSize;
            imagePinkLight.gameObject.GetComponent<RectTransform>().sizeDelta = charaPinkLightSize;

            gameObject.SetActive(true);

            charaParticle.Play();

            PlayWhiteLightAnimation();
            PlayPinkLightAnimation();

            iTween.MoveTo(gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_TIME, animationFadeInTime,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeInAnimation",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
                ));
        }

        /// <summary>
        /// Shows the white light, then runs an alpha tween and a scale tween over the same
        /// animationFadeInTime.
        /// </summary>
        private void PlayWhiteLightAnimation()
        {
            imageWhiteLight.gameObject.SetActive(true);

            // Tweens a plain number from 0 to 1; each step is passed to OnUpdateAlpha, which
            // writes it as the image's alpha.
            iTween.ValueTo(imageWhiteLight.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 0.0f,
                Constants.ITWEEN_PARAM_TO, 1.0f,
                Constants.ITWEEN_PARAM_TIME, animationFadeInTime,
                Constants.ITWEEN_PARAM_ON_UPDATE, new Action<object>((newValue) => { this.OnUpdateAlpha(imageWhiteLight, (float)newValue); }),
                Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject
                ));

            // ScaleFrom jumps the image to the given scale at once and tweens back to its current
            // scale; with initWhiteLight at 1.0 and a current scale of 1 the white light does not
            // visibly grow.
            iTween.ScaleFrom(imageWhiteLight.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_X, initWhiteLight,
                Constants.ITWEEN_PARAM_Y, initWhiteLight,
                Constants.ITWEEN_PARAM_TIME, animationFadeInTime
                ));
        }

        /// <summary>
        /// Same fade-and-grow pattern for the pink circle, starting from initPinkCircle.
        /// </summary>
        private void PlayPinkCircleAnimation()
        {
            imagePinkCircle.gameObject.SetActive(true);

            iTween.ValueTo(imagePinkCircle.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 0.0f,
                Constants.ITWEEN_PARAM_TO, 1.0f,
                Constants.ITWEEN_PARAM_TIME, animationFadeInTime,
                Constants.ITWEEN_PARAM_ON_UPDATE, new Action<object>((newValue) => { this.OnUpdateAlpha(imagePinkCircle, (float)newValue); }),
                Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject
                ));

            iTween.ScaleFrom(imagePinkCircle.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_X, initPinkCircle,
                Constants.ITWEEN_PARAM_Y, initPinkCircle,
                Constants.ITWEEN_PARAM_TIME, animationFadeInTime
                ));
        }

        /// <summary>
        /// Fades the pink light in while it grows; with initPinkLight at 0.1 and a current scale of
        /// 1, it grows from a tenth of its size to full over 1.5 seconds by default.
        /// </summary>
        private void PlayPinkLightAnimation()
        {
            imagePinkLight.gameObject.SetActive(true);

            iTween.ValueTo(imagePinkLight.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 0.0f,
                Constants.ITWEEN_PARAM_TO, 1.0f,
                Constants.ITWEEN_PARAM_TIME, animationFadeInTime,
                Constants.ITWEEN_PARAM_ON_UPDATE, new Action<object>((newValue) => { this.OnUpdateAlpha(imagePinkLight, (float)newValue); }),
                Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject
                ));

            // Runs on the same time as the alpha tween, so the light reaches full size and full
            // opacity together.
            iTween.ScaleFrom(imagePinkLight.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_X, initPinkLight,
                Constants.ITWEEN_PARAM_Y, initPinkLight,
                Constants.ITWEEN_PARAM_TIME, animationFadeInTime
                ));
        }

        /// <summary>
        /// Replaces the whole color rather than only its alpha, so RGB is always reset to white;
        /// for example, a value of 0.5 gives half-transparent white.
        /// </summary>
        public void OnUpdateAlpha(Image image, float value)
        {
            image.color = new Color(1.0f, 1.0f, 1.0f, value);
        }

        /// <summary>
        /// Entered from the fade-in timer; it begins the fade-out and sets up the final step.
        /// </summary>
        public void OnCompleteFadeInAnimation()
        {
            // Whichever particle system is still playing stops emitting here, so the fade-out runs
            // without new particles.
            if (enemyParticle.isPlaying)
            {
                enemyParticle.Stop();
            }
            if (charaParticle.isPlaying)
            {
                charaParticle.Stop();
            }

            // Reverses the fade-in alpha from 1 to 0 over animationFadeOutTime; only the white and
            // pink lights fade out, matching the two that were faded in.
            iTween.ValueTo(imageWhiteLight.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 1.0f,
                Constants.ITWEEN_PARAM_TO, 0.0f,
                Constants.ITWEEN_PARAM_TIME, animationFadeOutTime,
                Constants.ITWEEN_PARAM_ON_UPDATE, new Action<object>((newValue) => { this.OnUpdateAlpha(imageWhiteLight, (float)newValue); }),
                Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject
                ));

            iTween.ValueTo(imagePinkLight.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 1.0f,
                Constants.ITWEEN_PARAM_TO, 0.0f,
                Constants.ITWEEN_PARAM_TIME, animationFadeOutTime,
                Constants.ITWEEN_PARAM_ON_UPDATE, new Action<object>((newValue) => { this.OnUpdateAlpha(imagePinkLight, (float)newValue); }),
                Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject
                ));

            // A second timer matching the fade-out length; when it finishes it calls
            // OnCompleteAnimation to end the effect.
            iTween.MoveTo(gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_TIME, animationFadeOutTime,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteAnimation",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
                ));
        }

        /// <summary>
        /// The callback runs before Destroy, so a caller can still react while this object exists.
        /// </summary>
        public void OnCompleteAnimation()
        {
            if (callback != null)
            {
                callback();
            }

            // Destroys the object the whole effect lives on; a new effect needs a new instance.
            Destroy(gameObject);
        }
    }
}
