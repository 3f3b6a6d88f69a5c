/*
 * Shows a number with a short size pulse and hides it again 1.2 seconds after the last update.
 * SetComboRaise sets the text, restarts the timer, shows the object and tweens a value from 1 to
 * -1 whose updates drive OnUpdateFontSize. Update counts the timer down, which only happens while
 * the object is active, and hides the object once the timer reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class ComboRaiseText : MonoBehaviour
    {
        #region SerializeFields
        [SerializeField]
        private Text comboRaiseNumText;
        #endregion

        #region Private Variables
        private int defaultFontSize;
        private float visibleTime;
        #endregion

        // Use this for initialization
        void Start()
        {
            this.comboRaiseNumText.text = "0";
            this.gameObject.SetActive(false);
            // Read after the object is hidden. Every pulse scales from this base size.
            this.defaultFontSize = comboRaiseNumText.fontSize;

        }

        // Update is called once per frame
        void Update()
        {
            if (this.visibleTime <= 0.0f) {
                this.gameObject.SetActive(false);
            }else{
                this.visibleTime -= Time.deltaTime;
            }
        }

        /// <summary>
        /// コンボテキストを設定する
        /// </summary>
        /// <param name="raiseAmount"></param>
        public void SetComboRaise(float raiseAmount)
        {

            // Each call restarts the full 1.2 s, so repeated raises keep the text on screen.
            visibleTime = 1.2f;
            // Uses the float's default formatting, e.g. 1.5 shows as "1.5".
            this.comboRaiseNumText.text = "" + raiseAmount;

            // コンボテキストが隠れている場合は、表示するように
            if (!this.gameObject.activeSelf) 
            {
                this.gameObject.SetActive(true);
            }

            iTween.ValueTo (gameObject, iTween.Hash (Constants.ITWEEN_PARAM_TO, -1f, Constants.ITWEEN_PARAM_FROM, 1f, Constants.ITWEEN_PARAM_TIME, 0.2f,
                Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateFontSize", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnComplete",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
        }
        public void OnUpdateFontSize(float value)
        {
            // rate = 2 - |value|, so values 1 and -1 give 1 and value 0 gives 2. A 40-point font
            // grows to 80 at the midpoint and returns to 40.
            float rate = 2.0f - (float)Mathf.Abs(value);
            int size = Mathf.RoundToInt(this.defaultFontSize * rate);
            this.comboRaiseNumText.fontSize = size;
        }

        public void OnComplete()
        {
        }

        /// <summary>
        /// コンボテキストを隠す
        /// </summary>
        public void HideComboText()
        {

            if (this.gameObject.activeSelf) {
                this.gameObject.SetActive(false);
            }
            this.comboRaiseNumText.text = "0";
        }
    }
}
