/*
 * Plays the boss warning: a back light that grows and fades in, and a row of text images that
 * slide in from the right, pause, then slide out to the left, while two BossAlertFrame bands
 * scroll. Start records each text's anchored position and hides everything, this object included.
 * PlayAlertAnimation starts the sequence, and each text's slide-in reports to
 * OnCompleteTextInAnimation, which waits for all of them before starting the exit. The exit tweens
 * report to OnCompleteTextOutAnimation, which restores the layout, runs the stored callback and
 * hides the alert again. One counter, reset between phases, tracks finished tweens.
 */
using UnityEngine.UI;
using UnityEngine;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class BossAlert : MonoBehaviour {

        #region SerializeFields
        [SerializeField]
        private Image imageBackLight;
        [SerializeField]
        private Image[] imageTexts;
        /// <summary>
        /// Filled in Start. At the end it is used to put each text back where the slide tweens
        /// found it.
        /// </summary>
        private Vector3[] textDefaultAnchorPoses;
        [SerializeField]
        private float lightFadeInTime = 0.5f;
        [SerializeField]
        private float lightInitScale = 0.1f;
        [SerializeField]
        private float lightFadeOutTime = 0.5f;

        [SerializeField]
        private float textMoveX = 5.0f;
        [SerializeField]
        private float textMoveTime = 0.5f;
        /// <summary>
        /// Stagger between neighbouring texts, so text i starts i times this later than the first.
        /// </summary>
        [SerializeField]
        private float textMoveDelayDifTime = 0.1f;
        /// <summary>
        /// Extra pause before the exit slide, added on top of the stagger.
        /// </summary>
        [SerializeField]
        private float textWaitTime = 0.2f;
        private iTween.EaseType textInEaseType = iTween.EaseType.easeOutBack;
        private iTween.EaseType textOutEaseType = iTween.EaseType.easeInBack;
        private Color transpalencyColor = new Color(1, 1, 1, 0);
        private Color defaultColor = new Color(1, 1, 1, 1);

        [SerializeField]
        private BossAlertFrame frameUp;
        [SerializeField]
        private BossAlertFrame frameUnder;
        #endregion

        #region private variables
        /// <summary>
        /// Stored by PlayAlertAnimation and run when the exit finishes. When it is null, nothing is
        /// called.
        /// </summary>
        private System.Action callback;
        private int textCount;
        /// <summary>
        /// Counts finished text tweens in the current phase and goes back to 0 once it reaches
        /// textCount, so the next phase counts from zero.
        /// </summary>
        private int textCompleteCount;
        #endregion

        #region default
        // Use this for initialization
        void Start()
        {
            // textCount is fixed here, and both completion handlers compare against it.
            textCount = imageTexts.Length;
            textDefaultAnchorPoses = new Vector3 [textCount];

            frameUp.gameObject.SetActive (false);
            frameUnder.gameObject.SetActive (false);

            imageBackLight.gameObject.SetActive (false);
            foreach (Image img in imageTexts) {
                img.gameObject.SetActive (false);
            }
            for (int i = 0; i < textCount; i++) {
                var img = imageTexts [i];
                textDefaultAnchorPoses [i] = new Vector3 (img.gameObject.GetComponent<RectTransform> ().anchoredPosition3D.x
                , img.gameObject.GetComponent<RectTransform> ().anchoredPosition3D.y
                , img.gameObject.GetComponent<RectTransform> ().anchoredPosition3D.z);
                img.gameObject.SetActive (false);
            }
            this.gameObject.SetActive (false);
        }

        // Update is called once per frame
        void Update()
        {

        }
        #endregion

        /// <summary>
        /// When imageTexts is empty, no slide tween runs, so neither completion handler is reached
        /// and the callback is never run.
        /// </summary>
        public void PlayAlertAnimation (System.Action callback = null)
        {
            this.callback = callback;
            SoundManager.FadeoutBGM ();
            SoundManager.PlaySE (SeNum.QUEST_WARNING);

            this.gameObject.SetActive (true);
            this.frameUp.gameObject.SetActive (true);
            this.frameUnder.gameObject.SetActive (true);

            //背景ライトフェードイン
            var initScale = new Vector3 (lightInitScale, lightInitScale, lightInitScale);
            this.imageBackLight.gameObject.SetActive (true);
            
            // フェード用
            iTween.ScaleFrom (this.imageBackLight.gameObject, iTween.Hash (Constants.ITWEEN_PARAM_SCALE, initScale, Constants.ITWEEN_PARAM_TIME, lightFadeInTime));
            // ScaleFrom above grows the light from lightInitScale to its current scale, while this
            // tween raises its alpha from 0 to 1 over the same time. The lambda passes each value
            // to OnUpdateImageAlpha.
            iTween.ValueTo (this.imageBackLight.gameObject, iTween.Hash (Constants.ITWEEN_PARAM_FROM, 0f, Constants.ITWEEN_PARAM_TO, 1f, Constants.ITWEEN_PARAM_TIME, lightFadeInTime,
                Constants.ITWEEN_PARAM_ON_UPDATE, new System.Action<object>((newValue) => {
                this.OnUpdateImageAlpha(this.imageBackLight, (float)newValue);
            }), Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));

            //文字移動（右から）
            for (int i = 0; i < imageTexts.Length; i++) {
                var img = imageTexts [i];
                img.gameObject.SetActive (true);
                // MoveFrom starts each text textMoveX world units to the right and eases it back
                // to its placed position. With a stagger of 0.1, the third text (i = 2) starts
                // after 0.2 s.
                iTween.MoveFrom (img.gameObject, iTween.Hash (Constants.ITWEEN_PARAM_X, img.transform.position.x + textMoveX, Constants.ITWEEN_PARAM_TIME, textMoveTime
                    , Constants.ITWEEN_PARAM_DELAY, textMoveDelayDifTime * i, Constants.ITWEEN_PARAM_EASE_TYPE, textInEaseType
                    , Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteTextInAnimation", Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
            }

        }

        public void OnUpdateImageAlpha(Image image, float value)
        {
            // 背景画像にフェードをかける
            image.color = new Color(1, 1, 1, value);
        }

        public void OnStartTextInAnimation(Image image)
        {
            image.color = defaultColor;
        }

        public void OnCompleteTextInAnimation()
        {
            textCompleteCount++;
            // Returns until every text has finished sliding in, so only the last completion starts
            // the exit.
            if (textCompleteCount < textCount) {
                return;
            }
            textCompleteCount = 0;
            //文字移動（左へ）
            for (int i = 0; i < imageTexts.Length; i++) {
                var img = imageTexts [i];
                // With textWaitTime 0.2 and a stagger of 0.1, three texts leave after 0.2, 0.3 and
                // 0.4 s.
                var delay = textWaitTime + textMoveDelayDifTime * i;
                iTween.MoveTo (img.gameObject, iTween.Hash (Constants.ITWEEN_PARAM_X, img.transform.position.x - textMoveX, Constants.ITWEEN_PARAM_TIME, textMoveTime
                    , Constants.ITWEEN_PARAM_DELAY, delay, Constants.ITWEEN_PARAM_EASE_TYPE, textOutEaseType
                    , Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteTextOutAnimation", Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
            }

            // Fades the light from 1 back to 0. Its duration is lightFadeInTime.
            iTween.ValueTo (this.imageBackLight.gameObject, iTween.Hash (Constants.ITWEEN_PARAM_FROM, 1f
                , Constants.ITWEEN_PARAM_TO, 0f, Constants.ITWEEN_PARAM_TIME, lightFadeInTime,
                Constants.ITWEEN_PARAM_ON_UPDATE, new System.Action<object>((newValue) => {
                this.OnUpdateImageAlpha(this.imageBackLight, (float)newValue);
            }), Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));

            // With looping off, the bands run off the edge and BossAlertFrame.Update hides them.
            this.frameUp.StopLoop();
            this.frameUnder.StopLoop();

        }

        public void OnCompleteTextOutAnimation()
        {
            textCompleteCount++;
            if (textCompleteCount < textCount) {
                return;
            }
            textCompleteCount = 0;
            for (int i = 0; i < this.textCount; i++) {
                var img = imageTexts [i];
                var pos = this.textDefaultAnchorPoses [i];
                // Putting back the recorded anchored positions means the next MoveFrom starts from
                // the original layout and not from the shifted one.
                img.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x, pos.y, pos.z);
                img.gameObject.SetActive (false);
            }
            this.imageBackLight.gameObject.GetComponent<RectTransform> ().localScale = Vector3.zero;

            // The callback runs before the frames are reset and this object is deactivated.
            if (callback != null) {
                callback ();
            }
            // InitFrame puts the bands back at their start, turns looping on and hides them, even
            // if they have not finished scrolling off.
            this.frameUp.InitFrame ();
            this.frameUnder.InitFrame ();

            this.gameObject.SetActive (false);
        }
    }
}
