/*
 * Animates a floating number on a UI Text. ShowDamageText or ShowHealText starts three iTween
 * tweens on this object: a move, a font-size tween and a count from 0 up to the given amount.
 * iTween then calls FontSizeChange and ValueChange by name on each update. When the count tween
 * ends, OnCompleteDamageCallback passes completion on to the controller that was given to the show
 * call. Awake caches the Text component, so it must run before either show method is called.
 */
using Dorroto.PriveFenClient.Modal;
using StansAssets.Animation;
using UnityEngine;
using UnityEngine.UI;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>プレイヤーの敵に対する与ダメージ数値自動生成</summary>
	public class EnemyDamageText : MonoBehaviour
	{
		/// <summary>ダメージ数値　通常時サイズ</summary>
		private const int DefaultFontSize = 30;
		/// <summary>controller</summary>
		private BasePuzzleController ctrl;
		/// <summary>ダメージ数値テキスト</summary>
		private Text selfText;
		/// <summary>ダメージの色</summary>
		private Color damageTextColor = new Color32(255, 255, 255, 255);
		/// <summary>回復の色</summary>
		private Color healTextColor = new Color32(0, 255, 172, 255);

		private void Awake()
		{
			// Requires a Text on the same GameObject; every later access goes through this cached
			// reference.
			this.selfText = this.gameObject.GetComponent<Text>();
			// Starts at "0" so the text already matches the first value of the count tween before
			// any update arrives.
			this.selfText.text = string.Empty + 0;
			this.selfText.fontSize = DefaultFontSize;
			this.selfText.alignment = TextAnchor.UpperCenter;
		}

		// Use this for initialization
		private void Start()
		{
		}

		/// <summary>
		/// 描画時に呼ばれる
		/// </summary>
		private void Update()
		{
		}

		/// <summary>
		/// 与ダメージ数値つける
		/// </summary>
		/// <param name="damage">ダメージ量</param>
		/// <param name="difPosX">移動先X</param>
		/// <param name="difPosY">移動先Y</param>
		/// <param name="index">インデックス</param>
		/// <param name="affinty">ダメージのアフィニティ</param>
		public void ShowDamageText(BasePuzzleController ctrl, int damage, float difPosX, float difPosY, int index = 0, AttrbuteAffinity affinty = AttrbuteAffinity.NORMAL)
		{
			// Stored because iTween later calls the completion handler by name with no arguments,
			// so this field is how it knows which controller to notify.
			this.ctrl = ctrl;

			this.selfText.color = this.damageTextColor;
			var defaultPos = this.gameObject.transform.position;
			var afterFontSize = DefaultFontSize;

			// Chooses the end font size for the tween from 30. WEAK grows the text to 40 and
			// UNFAVORABLE shrinks it to 20 over 1.2 s. NORMAL or any other value tweens from 30 to
			// 30, so the size stays the same.
			switch (affinty)
			{
				case AttrbuteAffinity.UNFAVORABLE:
					afterFontSize = 20;
					break;
				case AttrbuteAffinity.WEAK:
					afterFontSize = 40;
					break;
				default:
					afterFontSize = DefaultFontSize;
					break;
			}

			// Moves by an offset from the current position. The extra 0.2 on Y adds an upward
			// drift, so a difPosY of 0 still rises 0.2 units over one second.
			iTween.MoveBy(this.gameObject, iTween.Hash(
				Constants.ITWEEN_PARAM_X, difPosX,
				Constants.ITWEEN_PARAM_Y, 0.2f + difPosY,
				Constants.ITWEEN_PARAM_TIME, 1f
				));
			// The handler strings must match the public method names below, because iTween looks
			// up these handlers by name on the target GameObject.
			iTween.ValueTo(this.gameObject, iTween.Hash(
				Constants.ITWEEN_PARAM_FROM, DefaultFontSize,
				Constants.ITWEEN_PARAM_TO, afterFontSize,
				Constants.ITWEEN_PARAM_TIME, 1.2f,
				Constants.ITWEEN_PARAM_ON_UPDATE, "FontSizeChange",
				Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
				));
			// Counts the shown number from 0 to the amount over 1.2 s, which is longer than the 1
			// s move. Completion therefore fires after the text has stopped moving. For example,
			// damage 500 shows rising whole numbers and ends at "500".
			iTween.ValueTo(this.gameObject, iTween.Hash(
				Constants.ITWEEN_PARAM_FROM, 0,
				Constants.ITWEEN_PARAM_TO, damage,
				Constants.ITWEEN_PARAM_TIME, 1.2f,
				Constants.ITWEEN_PARAM_ON_UPDATE, "ValueChange",
				Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject,
				Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteDamageCallback",
				Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
				));
		}

		/// <summary>
		/// 与ダメージ(回復)数値つける
		/// </summary>
		public void ShowHealText(BasePuzzleController ctrl, int damage, float difPosX, float difPosY, int index = 0)
		{
			this.ctrl = ctrl;

			// Only the color differs from the damage path. The end font size stays at the default,
			// so the size tween runs from 30 to 30 and changes nothing.
			this.selfText.color = this.healTextColor;
			var defaultPos = this.gameObject.transform.position;
			var afterFontSize = DefaultFontSize;

			iTween.MoveBy(this.gameObject, iTween.Hash(
				Constants.ITWEEN_PARAM_X, difPosX,
				Constants.ITWEEN_PARAM_Y, 0.2f + difPosY,
				Constants.ITWEEN_PARAM_TIME, 1f
				));
			iTween.ValueTo(this.gameObject, iTween.Hash(
				Constants.ITWEEN_PARAM_FROM, DefaultFontSize,
				Constants.ITWEEN_PARAM_TO, afterFontSize,
				Constants.ITWEEN_PARAM_TIME, 1.2f,
				Constants.ITWEEN_PARAM_ON_UPDATE, "FontSizeChange",
				Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
				));
			iTween.ValueTo(this.gameObject, iTween.Hash(
				Constants.ITWEEN_PARAM_FROM, 0,
				Constants.ITWEEN_PARAM_TO, damage,
				Constants.ITWEEN_PARAM_TIME, 1.2f,
				Constants.ITWEEN_PARAM_ON_UPDATE, "ValueChange",
				Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject,
				Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteDamageCallback",
				Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
				));
		}

		/// <summary>
		/// 文字の大きさ変更
		/// </summary>
		/// <param name="value">サイズ</param>
		public void FontSizeChange(int value)
		{
			// Receives each intermediate value of the font-size tween, with the update target set
			// to this GameObject.
			this.selfText.fontSize = value;
		}

		/// <summary>
		/// 与ダメージ数値変更
		/// </summary>
		/// <param name="value">変動後の数値</param>
		public void ValueChange(int value)
		{
			// Concatenating with an empty string turns the tweened int into the displayed text.
			this.selfText.text = string.Empty + value;
		}

		/// <summary>
		/// 表示完了をコントローラに通知する
		/// </summary>
		public void OnCompleteDamageCallback()
		{
			// Lets a show call with a null controller finish without any notification.
			if (this.ctrl == null) { return; }
			this.ctrl.OnCompleteDamageCallback();
		}
	}
}
