/*
 * Slides a "バトル n/m" label in from the right while fading it in, holds it for one second, then
 * slides it out to the left while fading out. Start takes the placed position as the center, moves
 * the text to the right of it and makes it transparent. When the fade-in move finishes,
 * OnCompleteFadeIn waits one second and starts TextFadeOut. When that move finishes, the text
 * returns to its start position, so ShowFloorText can run the sequence again. OnUpdateValue sets
 * the alpha for both fades.
 */
using Dorroto.PriveFenClient.Modal;
using StansAssets.Animation;
using UnityEngine;
using UnityEngine.UI;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>探検のフロアテキスト</summary>
	public class FloorText : MonoBehaviour
	{
		/// <summary>Text</summary>
		private Text selfText;
		/// <summary>初期ポジション</summary>
		private Vector3 defaultPos;
		/// <summary>画面中央ポジション</summary>
		private Vector3 centerPos;
		/// <summary>差分x</summary>
		private float differencePosX;

		/// <summary>
		/// Use this for initialization
		/// </summary>
		private void Start()
		{
			this.selfText = this.gameObject.GetComponent<Text>();
			// Computed once in Start, so the offset does not follow later screen size changes. For
			// example, a screen 1080 wide gives 440.
			this.differencePosX = Screen.width / 2f - 100f;
			this.centerPos = this.gameObject.transform.position;
			this.defaultPos = new Vector3(this.centerPos.x + this.differencePosX, this.centerPos.y, this.centerPos.z);
			// ShowFloorText must not be called before Start, since Start caches selfText and sets
			// these positions.
			this.gameObject.transform.position = this.defaultPos;
			this.selfText.color = new Color(1f, 1f, 1f, 0f);
		}

		/// <summary>
		/// 描画時に呼ばれる
		/// </summary>
		private void Update()
		{
		}

		/// <summary>探検のフロア表示</summary>
		/// <param name="nowFloor">現在のフロア</param>
		/// <param name="totalFloor">Quest全体のフロア数</param>
		public void ShowFloorText(int nowFloor, int totalFloor)
		{
			// Sets the label, then starts the move and alpha tweens, which both last one second.
			this.selfText.text = "バトル " + nowFloor + "/" + totalFloor;
			TextFadeIn();
		}

		private void TextFadeIn()
		{
			iTween.MoveTo(this.gameObject, iTween.Hash(
				Constants.ITWEEN_PARAM_POSITION, this.centerPos,
				Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeOutCubic,
				Constants.ITWEEN_PARAM_TIME, 1f,
				Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeIn",
				Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
				));
			iTween.ValueTo(this.gameObject, iTween.Hash(
				Constants.ITWEEN_PARAM_FROM, 0f,
				Constants.ITWEEN_PARAM_TO, 1f,
				Constants.ITWEEN_PARAM_TIME, 1f,
				Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateValue",
				Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
				));
		}

		public void OnUpdateValue(float value)
		{
			// Keeps the color white and changes only the alpha.
			this.selfText.color = new Color(1f, 1f, 1f, value);
		}

		public void OnCompleteFadeIn()
		{
			// Holds the fully shown label for one second before the exit starts.
			CoroutineCommon.CallWaitForSeconds(1f, () =>
			{
				TextFadeOut();
			});
		}

		private void TextFadeOut()
		{
			// The exit point mirrors the start point across the center, so the label leaves on the
			// opposite side.
			Vector3 tempPos = new Vector3(this.centerPos.x - this.differencePosX, this.centerPos.y, this.centerPos.z);

			iTween.MoveTo(this.gameObject, iTween.Hash(
				Constants.ITWEEN_PARAM_POSITION, tempPos,
				Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeOutCubic,
				Constants.ITWEEN_PARAM_TIME, 1f,
				Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeOut",
				Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
				));
			iTween.ValueTo(this.gameObject, iTween.Hash(
				Constants.ITWEEN_PARAM_FROM, 1f,
				Constants.ITWEEN_PARAM_TO, 0f,
				Constants.ITWEEN_PARAM_TIME, 1f,
				Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateValue",
				Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
				));
		}

		public void OnCompleteFadeOut()
		{
			// Puts the label back at the right-hand start point; the alpha tween that runs
			// alongside ends at 0, so the jump is not visible.
			this.gameObject.transform.position = this.defaultPos;
		}
	}
}
