/*
 * Plays a one-shot banner animation. The image slides in from an offset of -moveX on x, stays for
 * waitTime seconds, then slides out by +moveX, after which the component resets itself and calls
 * back. iTween drives each leg and calls the named handlers on this gameObject, so the steps run
 * as PlaySlideAnimation, OnStartSlideIn, OnCompleteSlideIn and then OnCompleteSlideOut. The
 * anchored position recorded in Awake is restored at the end, so the next play starts from the
 * same place.
 */
using StansAssets.Animation;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class TutorialGoodText : MonoBehaviour
    {
        // OBJECT
        [SerializeField]
        private Image imageGoodText;

        // SETTING
        [SerializeField]
        private float animationTime;
        [SerializeField]
        private float waitTime;
        [SerializeField]
        private float moveX;

        // DATA
        private Action callback;
        private Vector3 defaultAnchoredPos = new Vector3();

        private void Awake()
        {
            imageGoodText.gameObject.SetActive(false);

            // default anchored position
            defaultAnchoredPos = imageGoodText.gameObject.GetComponent<RectTransform>().anchoredPosition3D;
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        public void PlaySlideAnimation(Action callback = null)
        {
            GFTLog.D("PlaySlideAnimation", true);

            // Activating the object first lets Awake run if it has not yet run, and Awake hides
            // the image. The next line then shows it again, so this order matters.
            gameObject.SetActive(true);
            imageGoodText.gameObject.SetActive(true);

            // Only one callback is held, so calling again before the slide-out ends replaces the
            // earlier one.
            this.callback = callback;
            // move in
            iTween.MoveFrom(imageGoodText.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_X, imageGoodText.gameObject.transform.position.x - moveX,
                Constants.ITWEEN_PARAM_TIME, animationTime,
                Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeOutCubic,
                Constants.ITWEEN_PARAM_ON_START, "OnStartSlideIn",
                Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteSlideIn",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
        }

        private void OnStartSlideIn()
        {
            imageGoodText.gameObject.SetActive(true);
        }

        private void OnCompleteSlideIn()
        {
            GFTLog.D("OnCompleteSlideIn", true);

            // The slide-out starts waitTime seconds after the slide-in completes, and it moves
            // from wherever the image ended up.
            CoroutineCommon.CallWaitForSeconds(waitTime, () =>
            {
                // move out
                iTween.MoveTo(imageGoodText.gameObject, iTween.Hash(
                    Constants.ITWEEN_PARAM_X, imageGoodText.gameObject.transform.position.x + moveX,
                    Constants.ITWEEN_PARAM_TIME, animationTime,
                    Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeOutCubic,
                    Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteSlideOut",
                    Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
            });
        }

        private void OnCompleteSlideOut()
        {
            GFTLog.D("OnCompleteSlideOut", true);

            imageGoodText.gameObject.SetActive(false);
            // MoveTo leaves the image displaced by moveX, so its anchored position is put back for
            // the next play.
            imageGoodText.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(defaultAnchoredPos.x, defaultAnchoredPos.y, defaultAnchoredPos.z);
            if (callback != null)
            {
                // The callback runs while this object is still active; the object is deactivated
                // only afterwards.
                callback();
            }
            gameObject.SetActive(false);
        }
    }
}
