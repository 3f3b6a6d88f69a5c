/*
 * Shows the current chain count as one or two digit sprites with a short pop animation.
 * SetComboCount is the entry point. A count of zero or less hides the object. Otherwise ResetScale
 * stops any running tweens, and one of the two display helpers picks the active digit group, sets
 * sprites from spriteComboNums by digit value and starts the pop. The object is shown last.
 * HideComboText hides the object and resets the same state. Start must run first, because it fills
 * the RectTransform fields that ResetScale writes.
 */
using StansAssets.Animation;
using UnityEngine;
using UnityEngine.UI;

namespace Dorroto.PriveFenClient.PuzzleGame {
    /// <summary>
    /// 連鎖数テキスト.
    /// </summary>
    public class ComboTextNum : MonoBehaviour
    {
        /// <summary>
        /// コントローラ.
        /// </summary>
        [SerializeField]
        private BasePuzzleController ctrl;

        /// <summary>
        /// Parent of the single-digit image, active only while the count is below 10.
        /// </summary>
        [SerializeField]
        private GameObject objComboNumSingle;

        /// <summary>
        /// 連鎖数(1桁).
        /// </summary>
        [SerializeField]
        private UnityEngine.UI.Image imageComboNum;
        private RectTransform rectComboNum;


        /// <summary>
        /// Parent of the two-digit images, active only for counts of 10 or more.
        /// </summary>
        [SerializeField]
        private GameObject objComboNumDouble;

        /// <summary>
        /// 連鎖数(2桁左).
        /// </summary>
        [SerializeField]
        private UnityEngine.UI.Image imageComboNum1;
        private RectTransform rectComboNum1;

        /// <summary>
        /// 連鎖数(2桁右).
        /// </summary>
        [SerializeField]
        private UnityEngine.UI.Image imageComboNum2;
        private RectTransform rectComboNum2;

        /// <summary>
        /// 数字スプライト.
        /// </summary>
        [SerializeField]
        private Sprite[] spriteComboNums;

        /// <summary>
        /// 拡大率.
        /// </summary>
        private float scaleValue = 1.2f;

        /// <summary>
        /// 標準サイズ.
        /// </summary>
        private Vector2 defaultSize = new Vector2();


        /// <summary>
        /// 開始時処理.
        /// </summary>
        private void Start() {
            // The object starts hidden with both digit groups off, so nothing shows until
            // SetComboCount receives a positive count.
            this.gameObject.SetActive(false);
            this.objComboNumSingle.SetActive(false);
            this.objComboNumDouble.SetActive(false);

            // All three images take the size captured below from the single-digit image as their
            // default, so the digit images are expected to share one size.
            this.rectComboNum = this.imageComboNum.gameObject.GetComponent<RectTransform>();
            this.rectComboNum1 = this.imageComboNum1.gameObject.GetComponent<RectTransform>();
            this.rectComboNum2 = this.imageComboNum2.gameObject.GetComponent<RectTransform>();

            // 標準サイズを保持
            this.defaultSize = this.rectComboNum.sizeDelta;
        }

        /// <summary>
        /// 更新処理.
        /// </summary>
        private void Update() {
        }

        /// <summary>
        /// 連鎖数設定
        /// </summary>
        /// <param name="comboCount"></param>
        public void SetComboCount(int comboCount)
        {
            // Zero or negative counts hide the display and skip the reset, leaving sprites and
            // digit groups as they were.
            if( comboCount <= 0)
            {
                if (this.gameObject.activeSelf)
                {
                    this.gameObject.SetActive(false);
                }

                // 連鎖数0以下はreturn
                return;
            }

            // スケール値リセット
            this.ResetScale();

            // Counts 1 to 9 use one image, and 10 and up are split into two digits, so
            // spriteComboNums must hold a sprite at every digit index used.
            if (comboCount < 10)
            {
                // 連鎖数1桁
                this.SetComboCountSingle(comboCount);
            }
            else
            {
                // 連鎖数2桁
                this.SetComboCountDouble(comboCount);
            }

            // The object is shown for every positive count, whether or not it was already visible.
            this.gameObject.SetActive(true);
        }

        /// <summary>
        /// Stops any iTween still attached to the three digit images so a new pop does not overlap
        /// an unfinished one, then restores each sizeDelta to the size captured in Start.
        /// </summary>
        private void ResetScale()
        {
            if (this.imageComboNum.gameObject.GetComponent<iTween>() != null)
            {
                iTween.Stop(this.imageComboNum.gameObject);
            }
            if (this.imageComboNum1.gameObject.GetComponent<iTween>() != null)
            {
                iTween.Stop(this.imageComboNum1.gameObject);
            }
            if (this.imageComboNum2.gameObject.GetComponent<iTween>() != null)
            {
                iTween.Stop(this.imageComboNum2.gameObject);
            }

            this.rectComboNum.sizeDelta = this.defaultSize;
            this.rectComboNum1.sizeDelta = this.defaultSize;
            this.rectComboNum2.sizeDelta = this.defaultSize;
        }

        /// <summary>
        /// 連鎖数 表示(1桁).
        /// </summary>
        /// <param name="comboCount"></param>
        private void SetComboCountSingle(int comboCount)
        {
            this.objComboNumSingle.SetActive(true);
            this.objComboNumDouble.SetActive(false);

            // The count itself is the sprite index, so a count of 7 shows spriteComboNums[7].
            this.imageComboNum.sprite = this.spriteComboNums[comboCount];

            // Pops the digit up to 1.2 times its size over 0.2 seconds.
            iTween.ScaleTo(
                this.imageComboNum.gameObject,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_X, this.scaleValue,
                    Constants.ITWEEN_PARAM_Y, this.scaleValue,
                    Constants.ITWEEN_PARAM_TIME, 0.2f
                )
            );
            // The 0.2 second delay equals the first tween's length, so this shrink back to 1 over
            // 0.1 seconds follows it and the whole pop lasts 0.3 seconds.
            iTween.ScaleTo(
                this.imageComboNum.gameObject,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_X, 1f,
                    Constants.ITWEEN_PARAM_Y, 1f,
                    Constants.ITWEEN_PARAM_TIME, 0.1f,
                    Constants.ITWEEN_PARAM_DELAY, 0.2f
                )
            );
        }

        /// <summary>
        /// 連鎖数 表示(2桁).
        /// </summary>
        /// <param name="comboCount"></param>
        private void SetComboCountDouble(int comboCount)
        {
            this.objComboNumSingle.SetActive(false);
            this.objComboNumDouble.SetActive(true);

            // Splits the count into tens and ones, so 23 gives num1 = 2 and num2 = 3. A count of
            // 100 or more makes num1 10 or greater, and the array then needs sprites at those
            // indexes.
            int num1 = comboCount / 10;
            int num2 = comboCount % 10;

            this.imageComboNum1.sprite = this.spriteComboNums[num1];
            this.imageComboNum2.sprite = this.spriteComboNums[num2];

            // Both digits get the same pop as the single-digit case, started in the same call so
            // they move in step.
            iTween.ScaleTo(
                this.imageComboNum1.gameObject,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_X, this.scaleValue,
                    Constants.ITWEEN_PARAM_Y, this.scaleValue,
                   Constants.ITWEEN_PARAM_TIME, 0.2f
                )
            );
            iTween.ScaleTo(
                this.imageComboNum1.gameObject,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_X, 1f,
                    Constants.ITWEEN_PARAM_Y, 1f,
                    Constants.ITWEEN_PARAM_TIME, 0.1f,
                    Constants.ITWEEN_PARAM_DELAY, 0.2f
                )
            );

            iTween.ScaleTo(
                this.imageComboNum2.gameObject,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_X, this.scaleValue,
                    Constants.ITWEEN_PARAM_Y, this.scaleValue,
                    Constants.ITWEEN_PARAM_TIME, 0.2f
                )
            );
            iTween.ScaleTo(
                this.imageComboNum2.gameObject,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_X, 1f,
                    Constants.ITWEEN_PARAM_Y, 1f,
                    Constants.ITWEEN_PARAM_TIME, 0.1f,
                    Constants.ITWEEN_PARAM_DELAY, 0.2f
                )
            );
        }

        /// <summary>
        /// 連鎖数テキスト非表示.
        /// </summary>
        public void HideComboText() {
            if (this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(false);
            }
            // The reset runs even when the object is already hidden, stopping any pop still in
            // progress.
            this.ResetScale();
        }
    }
}
