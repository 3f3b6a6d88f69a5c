/*
 * Shows a floating number on a UI Text that counts up from 0 to a damage or heal amount, in red or
 * green with matching outline colours. Start caches the Text and Outline components, resets the
 * text to "0" and hides the object. Either Set method reactivates it and starts a 0.5 second
 * iTween value tween. The tween drives ValueChange and then OnCompleteDamageCallback, which hides
 * the object again unless a newer value has replaced the text. Pause and Resume act on that
 * running tween.
 */
using StansAssets.Animation;
using UnityEngine;
using UnityEngine.UI;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class AllyDamageText : MonoBehaviour
    {
        private Text selfText;
        private Outline[] selfOutLines;

        private Color damageTextColor = new Color32(238, 0, 0, 255);
        /// <summary>
        /// Indexed in step with the Outline components cached in Start, as is the heal array below.
        /// The object may therefore carry at most two Outline components; a third would index past
        /// the end of this array.
        /// </summary>
        private Color[] damageOutLineEffectColors = new Color[]
        {
            new Color32(51, 17, 17, 192),
            new Color32(51, 17, 17, 128),
        };

        private Color healTextColor = new Color32(0, 255, 172, 255);
        private Color[] healOutLineEffectColors = new Color[]
        {
            new Color32(17, 34, 51, 192),
            new Color32(17, 34, 51, 128),
        };

		// Use this for initialization
		void Start () {
            selfText = gameObject.GetComponent<Text>();
            selfOutLines = gameObject.GetComponents<Outline>();
            selfText.text = string.Empty + 0;
            gameObject.SetActive(false);
		}
		
		void Update () {
		}

        /**
         * ダメージテキスト表示
         */
        public void SetDamagelValue(int value)
        {
            gameObject.SetActive(true);

			for (int loop = 0; loop < selfOutLines.Length; loop++)
			{
				selfOutLines[loop].effectColor = damageOutLineEffectColors[loop];
			}
			selfText.color = damageTextColor;

			iTween.ValueTo(gameObject, iTween.Hash(
				Constants.ITWEEN_PARAM_FROM, 0,
				Constants.ITWEEN_PARAM_TO, value,
				Constants.ITWEEN_PARAM_TIME, 0.5f,
				Constants.ITWEEN_PARAM_ON_UPDATE, "ValueChange",
				Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
				Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteDamageCallback",
				Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
			));
        }

		/**
         * 回復テキスト表示
         */
		public void SetHealValue(int value)
		{
			gameObject.SetActive(true);

			for (int loop = 0; loop < selfOutLines.Length; loop++)
			{
				selfOutLines[loop].effectColor = healOutLineEffectColors[loop];
			}
			selfText.color = healTextColor;

			iTween.ValueTo(gameObject, iTween.Hash(
				Constants.ITWEEN_PARAM_FROM, 0,
				Constants.ITWEEN_PARAM_TO, value,
				Constants.ITWEEN_PARAM_TIME, 0.5f,
				Constants.ITWEEN_PARAM_ON_UPDATE, "ValueChange",
				Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
				Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteDamageCallback",
				Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
			));
		}

        /**
         * ダメージテキスト変更
         */
        public void ValueChange(int value)
        {
            selfText.text = string.Empty + value;
        }

		/**
		 * ダメージテキスト変更完了
		 */
		public void OnCompleteDamageCallback()
		{
            // The final text is captured so the deferred check can tell whether a newer tween has
            // since rewritten it. For example, if "120" is shown and a heal then rewrites it to
            // "35", the strings differ and the object stays visible.
            var nowValueText = selfText.text;
            CoroutineCommon.CallWaitForSeconds(0.5F,
                       () => {
						if (selfText.text.Equals(nowValueText))
						{
							selfText.text = string.Empty + 0;
							gameObject.SetActive(false);
						}
                   });
		}

		/**
         * アニメーション停止
         */
		public void Pause()
		{
			iTween.Pause(gameObject, "value");
		}

		/**
         * アニメーション再開
         */
		public void Resume() {
			iTween.Resume(gameObject, "value");
		}
	}
}
