/*
 * Shows a red boss warning text. On Start the object is moved off screen to the right and made
 * transparent. ShowBossText fades out the BGM, plays a warning sound and starts two iTween chains
 * at once. One chain swings the text alpha between 0 and 1 through OnCompleteBlinking callbacks
 * until isStopBlinking is set. The other slides the text to its scene position, holds it for one
 * second, then slides it off to the left, after which blinking stops and the text returns to its
 * start position.
 */
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class BossText : MonoBehaviour 
    {
        #region Private Variables
        private Text selfText;
        private Vector3 defaultPos;
        private Vector3 centerPos;
        float differencePosX;
        float blinkTime = 0.5f;
        private bool isStopBlinking;
        #endregion


    	// Use this for initialization
    	void Start () {
            selfText = this.gameObject.GetComponent<Text>();
            // The offset is half the screen width plus 200 pixels. On a 1080-pixel-wide screen
            // this is 740, which puts the text past the edge on either side of the center.
            differencePosX = Screen.width / 2f + 200f;

            // The position set in the scene is kept as the center where the slide-in ends and from
            // which both off-screen positions are measured.
            centerPos = this.gameObject.transform.position;
            defaultPos = new Vector3(centerPos.x + differencePosX, centerPos.y, centerPos.z);

            this.gameObject.transform.position = defaultPos;
            this.selfText.color = new Color(1, 0, 0, 0);
    	}
    	
    	// Update is called once per frame
    	void Update () {
    	
    	}
        /// <summary>
        /// ボステキストがスライドしてくる演出
        /// </summary>
        public void ShowBossText()
        {
            SoundManager.FadeoutBGM();
            SoundManager.PlaySE(SeNum.QUEST_WARNING);
            StartBlinking();
            TextSlideIn();
        }

        private void StartBlinking()
        {
            this.isStopBlinking = false;
            iTween.ValueTo (this.gameObject, iTween.Hash (Constants.ITWEEN_PARAM_FROM, 0f, Constants.ITWEEN_PARAM_TO, 1f, Constants.ITWEEN_PARAM_TIME, blinkTime,
                Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateValue", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteBlinking", Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, true,
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
        }
        private void StopBlinking()
        {
            this.isStopBlinking = true;
            this.selfText.color = new Color(1, 0, 0, 0);
        }
        public void OnCompleteBlinking(bool isShowing)
        {
            // Returning without scheduling a new tween is what ends the blink loop.
            if (this.isStopBlinking) {
                return;
            }
            float from = 0;
            if (isShowing) {
                from = 1;
            }
            // The target is 1 minus from, so isShowing true gives a fade from 1 to 0 and false
            // gives a fade from 0 to 1. Passing !isShowing on completion makes the next leg
            // reverse again.
            float to = Mathf.Abs(from - 1);
            iTween.ValueTo (this.gameObject, iTween.Hash (Constants.ITWEEN_PARAM_FROM, from, Constants.ITWEEN_PARAM_TO, to, Constants.ITWEEN_PARAM_TIME, blinkTime,
                Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateValue", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteBlinking", Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, !isShowing,
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
        }
        public void OnUpdateValue(float value)
        {
            Color color = new Color(1, 0, 0, value);
            this.selfText.color = color;
        }

        private void TextSlideIn()
        {
            iTween.MoveTo (this.gameObject, iTween.Hash (Constants.ITWEEN_PARAM_POSITION, centerPos
                , Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeOutCubic
                , Constants.ITWEEN_PARAM_TIME, 1.0f
                , Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeIn"
                , Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
        }

        /// <summary>
        /// iTween calls this when the slide-in ends. The text stays centered for one second before
        /// it slides out.
        /// </summary>
        public void OnCompleteFadeIn()
        {
            //注:遅延呼び出し
            CoroutineCommon.CallWaitForSeconds(1.0f, () => {
                TextSlideOut();
            });
        }

        private void TextSlideOut()
        {
            Vector3 outPos = new Vector3(centerPos.x - differencePosX, centerPos.y
                , centerPos.z);
            iTween.MoveTo (this.gameObject, iTween.Hash (Constants.ITWEEN_PARAM_POSITION, outPos
                , Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeOutCubic
                , Constants.ITWEEN_PARAM_TIME, 1.0f
                , Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeOut"
                , Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
        }

        public void OnCompleteFadeOut()
        {
            StopBlinking();
            // Moving the text back to the right-hand start lets a later ShowBossText slide it in
            // from the same side.
            this.gameObject.transform.position = defaultPos;
        }
    }
}
