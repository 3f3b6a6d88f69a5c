/*
 * Plays the congratulations effect once. DoAnimation fades out the BGM, plays a sound, shows the
 * object and starts the text scale-in, the delayed flare scale-in and the sparkle particles. When
 * the flare tween completes, iTween calls OnCompleteScaleFlareCallback by name. That callback
 * fades the flare through SetFlareAlpha and then calls OnCompleteFadeFlareCallback, which notifies
 * the controller. isAnimationPlaying blocks a second start until that final callback or
 * StopAnimation clears it.
 */
using StansAssets.Animation;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Dorroto.PriveFenClient.PuzzleGame {
    /// <summary>
    /// CONGRATURATIONS文字.
    /// </summary>
    public class CongratulationText : MonoBehaviour
    {
        /// <summary>
        /// CONGRATURATIONS文字.
        /// </summary>
        [SerializeField]
        private GameObject congratulationText;

        /// <summary>
        /// CONGRATURATIONS後光.
        /// </summary>
        [SerializeField]
        private GameObject congratulationFlare;

        /// <summary>
        /// キラキラ
        /// </summary>
        [SerializeField]
        private ParticleSystem congratulationParticle;

        /// <summary>
        /// コントローラ.
        /// </summary>
        [SerializeField]
        private BasePuzzleController ctrl;

        /// <summary>
        /// アニメーション再生中か.
        /// </summary>
        private bool isAnimationPlaying;

        /// <summary>
        /// 開始時処理.
        /// </summary>
        private void Start() {
            // The object is hidden at start, so nothing shows until DoAnimation runs.
            this.gameObject.SetActive(false);
            this.congratulationParticle.gameObject.SetActive(false);
        }

        /// <summary>
        /// 更新処理.
        /// </summary>
        private void Update() {
        }

        /// <summary>
        /// アニメーション再生
        /// </summary>
        public void DoAnimation()
        {
            // Repeated calls while the sequence runs are ignored, so the sound and tweens start
            // only once.
            if( this.isAnimationPlaying)
            {
                return;
            }

            // BGMをフェードアウト
            SoundManager.FadeoutBGM();

            // SEを再生
            SoundManager.PlaySE(SeNum.QUEST_CONGRATULATIONS);

            // The particle object is activated separately because Start deactivated it on its own.
            this.gameObject.SetActive(true);
            this.congratulationParticle.gameObject.SetActive(true);

            // The particle is stopped before the Play call further down so the sparkles start
            // afresh.
            this.congratulationParticle.Stop();

            // CONGRATULATIONタイル文字
            iTween.ScaleFrom(
                this.congratulationText,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_X, 0.5f,
                    Constants.ITWEEN_PARAM_Y, 0.5f,
                    Constants.ITWEEN_PARAM_TIME, 3f
                )
            );

            // 後光
            iTween.ScaleFrom(
                this.congratulationFlare,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_X, 0f,
                    Constants.ITWEEN_PARAM_Y, 0f,
                    Constants.ITWEEN_PARAM_TIME, 3f,
                    Constants.ITWEEN_PARAM_DELAY, 1f,
                    Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteScaleFlareCallback",
                    Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
                )
            );

            // キラキラ
            this.congratulationParticle.Play();

            // Set last. OnCompleteFadeFlareCallback clears it at the end of the flare fade, or
            // StopAnimation clears it.
            this.isAnimationPlaying = true;
        }

        /// <summary>
        /// アニメーション停止
        /// </summary>
        public void StopAnimation()
        {
            // Stops the text and flare tweens and the sparkles, but leaves the object visible and
            // does not notify the controller.
            if (! this.isAnimationPlaying)
            {
                return;
            }

            // CONGRATULATIONタイル文字
            if (this.congratulationText.GetComponent<iTween>() != null)
            {
                iTween.Stop(this.congratulationText);
            }

            // 後光
            if (this.congratulationFlare.GetComponent<iTween>() != null)
            {
                iTween.Stop(this.congratulationFlare);
            }

            // キラキラ
            if (this.congratulationParticle.isPlaying)
            {
                this.congratulationParticle.Stop();
            }

            this.isAnimationPlaying = false;
        }

        /// <summary>
        /// 後光 拡大 完了コールバック
        /// </summary>
        public void OnCompleteScaleFlareCallback() {

            // 明るさをフェードアウト
            iTween.ValueTo(
                this.congratulationFlare,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_FROM, 0f,
                    Constants.ITWEEN_PARAM_TO, 1f,
                    Constants.ITWEEN_PARAM_TIME, 0.5f,
                    Constants.ITWEEN_PARAM_ON_UPDATE, "SetFlareAlpha",
                    Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject,
                    Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeFlareCallback",
                    Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
                )
            );
        }

        /// <summary>
        /// Receives 0 to 1 from the ValueTo tween and inverts it, so the flare fades from opaque to
        /// clear; 0.25 gives alpha 0.75. The flare must carry an Image component.
        /// </summary>
        public void SetFlareAlpha(float value)
        {
            var a = 1f - value;
            this.congratulationFlare.GetComponent<Image>().color = new Color(1f, 1f, 1f, a);
        }

        /// <summary>
        /// 後光 フェードアウト 完了コールバック
        /// </summary>
        public void OnCompleteFadeFlareCallback()
        {
            // Reached only when the flare fade completes; a StopAnimation call before that ends
            // the sequence without this notification.
            this.ctrl.OnCompleteFadeFlareCallback();
            this.isAnimationPlaying = false;
        }
    }
}
