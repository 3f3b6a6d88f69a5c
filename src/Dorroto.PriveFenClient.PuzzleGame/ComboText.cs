/*
 * Shows the current combo count with the same size pulse as ComboRaiseText but without a timer.
 * The text stays on screen until a count of zero or less arrives or HideComboText is called.
 * SetComboCount updates the number, shows the object and tweens from 1 to -1 in 0.2 s, and
 * OnUpdateFontSize scales the font from the size read in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class ComboText : MonoBehaviour
    {
        #region SerializeFields
        [SerializeField]
        private BasePuzzleController ctrl;
        [SerializeField]
        private Text comboNumText;
        #endregion

        #region Private Variables
        private int defaultFontSize;
        #endregion

        // Use this for initialization
        void Start()
        {
            this.comboNumText.text = "0";
            this.gameObject.SetActive(false);
            this.defaultFontSize = comboNumText.fontSize;

        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// コンボテキストを設定する
        /// </summary>
        /// <param name="comboCount"></param>
        public void SetComboCount(int comboCount)
        {

            // A count of zero or less hides the text and leaves the last shown number in place.
            if (comboCount <= 0) {
                if (this.gameObject.activeSelf) {
                    this.gameObject.SetActive(false);
                }
                return;
            }

            this.comboNumText.text = "" + comboCount;

            // コンボテキストが隠れている場合は、表示するように
            if (!this.gameObject.activeSelf) {
                this.gameObject.SetActive(true);
            }
            // Each new count restarts the pulse, and the font is back at its base size when the
            // value reaches -1.
            iTween.ValueTo (gameObject, iTween.Hash (Constants.ITWEEN_PARAM_TO, -1f, Constants.ITWEEN_PARAM_FROM, 1f, Constants.ITWEEN_PARAM_TIME, 0.2f,
                Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateFontSize", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnComplete",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
        }
        public void OnUpdateFontSize(float value)
        {
            // rate is 1 at both ends and 2 at value 0, so a 30-point base font peaks at 60.
            float rate = 2.0f - (float)Mathf.Abs(value);
            int size = Mathf.RoundToInt(this.defaultFontSize * rate);
            this.comboNumText.fontSize = size;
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
            // Resets the number to "0" even when the text is already hidden.
            this.comboNumText.text = "0";
        }
    }
}
