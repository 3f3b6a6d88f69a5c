/*
 * Shows a skill-name banner that hides itself after DefaultTime seconds. Each SetSkillText call
 * writes the name and restarts the 3-second countdown, which Update runs while the object is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	public class SkillWindow : PriveFenClientBaseBehaviour
	{
		//==============定数==============

		// スキル名テキストフォーマット
		private const string SkillTextTemplate = "{0}！";

		// ウィンドウ表示時間最大値
		private const float DefaultTime = 3f;

		
		//==============インスペクター==============

		[SerializeField]
		private BasePuzzleController ctrl;

		[SerializeField]
		private Text skillText;


		//==============変数==============

		// ウィンドウ制限時間表示用カウント
		private float visibleTime;


		private void Start()
		{
			// スキル名の初期化
			skillText.text = string.Empty;
			// 無効化
			gameObject.SetActive(false);
		}

		private void Update()
		{
			if(gameObject.activeSelf) {
				// Counts down by frame time only while the banner is shown.
				visibleTime -= Time.deltaTime;
				if(visibleTime < 0) {
					// スキル発動ウィンドウを無効化
					gameObject.SetActive(false);
				}
			}
		}

		//========================================================
		// Public Method
		//========================================================

		public void SetSkillText(string skillName)
		{
			// Resetting here means a second skill during the countdown keeps the banner up for
			// another full 3 seconds.
			visibleTime = DefaultTime;
			if(!gameObject.activeSelf) {
				// スキル発動ウィンドウを有効化
				gameObject.SetActive(true);
			}
			skillText.text = string.Format(SkillTextTemplate, skillName);
		}
	}
}
