/*
 * Shows a star-and-flare flash before a skill: it scales and fades in, holds, fades out, then
 * calls back and hides itself. StartEffect launches the fade-in tweens and a star rotation that
 * spans the whole run, with a MoveTo that has no destination acting as a timer to call
 * OnCompleteFadeInEffect. That method starts the delayed fade-out, whose completion reaches
 * OnCompleteEffect. Both alpha tweens drive OnUpdateAlpha by name.
 */
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// スキルが発動する前のエフェクト.
	/// </summary>
	public class EffectBeforeSkill : MonoBehaviour {
		[SerializeField]	private BasePuzzleController ctrl;
		[SerializeField]	private Image imageStarLight;				// 実線の星
		[SerializeField]	private Image imageLineLight1;				// 点線の星
		[SerializeField]	private Image imageLineLight2;				// 点線の星（内側）
		[SerializeField]	private Image imageYellowFlare;				// レンズフレア
		[SerializeField]	private Image imageWhiteFlare;				// レンズフレアと異なった位置
		[Header ("アニメーションフェードイン時間")]
		[SerializeField]	private float animationFadeInTime = 1f;		// アニメーションのフェードイン時間
		[SerializeField]	[Header ("アニメーション待機時間")]
		private float animationWaitTime = 1f;		// アニメーションの待機時間
		[SerializeField]	[Header ("アニメーションフェードアウト時間")]
		private float animationFadeOutTime = .5f;	// アニメーションのフェードアウト時間
		[Header ("アニメーションの回転角")]
		[SerializeField]	private float animationRotateValue = 180;	// アニメーションで回転させる値

		private System.Action callback;
		private Color defaultColor = new Color (1, 1, 1, 1);

		// Use this for initialization
		void Start () {
			// Starting hidden and at alpha 0 means the first fade-in begins from nothing.
			this.gameObject.SetActive (false);
			OnUpdateAlpha (0);
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		/// <summary>
		/// エフェクトを開始させる
		/// </summary>
		/// <param name="callback">Callback.</param>
		public void StartEffect (System.Action callback = null)
		{
			this.callback = callback;
			this.gameObject.SetActive (true);
			SoundManager.PlaySE (SeNum.BATTLE_CHARACTER_ACT_SKILL);
			iTween.ScaleFrom (this.gameObject, iTween.Hash (
				Constants.ITWEEN_PARAM_X, 0.1f, 
				Constants.ITWEEN_PARAM_Y, 0.1f, 
				Constants.ITWEEN_PARAM_TIME, this.animationFadeInTime
				)
			);
			iTween.ValueTo (this.gameObject, iTween.Hash (
				Constants.ITWEEN_PARAM_FROM, 0f,
				Constants.ITWEEN_PARAM_TO, 1f,
				Constants.ITWEEN_PARAM_TIME, this.animationFadeInTime,
				Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInCubic,
				Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateAlpha", 
				Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
				)
			);
			// The star rotates in local space to an absolute Z of animationRotateValue over
			// fade-in, wait and fade-out combined, which is 1 + 1 + 0.5 = 2.5 seconds with the
			// defaults.
			iTween.RotateTo(this.imageStarLight.gameObject, iTween.Hash(
				Constants.ITWEEN_PARAM_Z, this.animationRotateValue,
				"islocal", true,
				Constants.ITWEEN_PARAM_TIME, this.animationFadeInTime + this.animationWaitTime + this.animationFadeOutTime,
				Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.linear
				));
			// With no destination, this only times the fade-in and then calls
			// OnCompleteFadeInEffect.
			iTween.MoveTo (this.gameObject, iTween.Hash (
				Constants.ITWEEN_PARAM_TIME, this.animationFadeInTime,
				Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeInEffect",
				Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
				)
			);
		}

		/// <summary>
		/// iTweenでUpdateした際のアルファ値を取得し、代入を行う
		/// </summary>
		/// <param name="alpha">Alpha.</param>
		public void OnUpdateAlpha (float alpha)
		{
			var starAlpha = new Color (1, 1, 1, alpha);
			// Flares get twice the star alpha, so they are fully opaque once alpha reaches 0.5. At
			// alpha 0.3 the stars are 0.3 and the flares 0.6.
			var flareAlpha = new Color (1, 1, 1, alpha / 0.5f);
			this.imageStarLight.color = starAlpha;
			this.imageLineLight1.color = starAlpha;
			this.imageLineLight2.color = starAlpha;
			this.imageWhiteFlare.color = flareAlpha;
			this.imageYellowFlare.color = flareAlpha;
		}

		/// <summary>
		/// フェードインした際にアクション
		/// </summary>
		public void OnCompleteFadeInEffect ()
		{
			// The delay holds the effect at full alpha for animationWaitTime before the fade-out
			// begins.
			iTween.ValueTo (this.gameObject, iTween.Hash (
				Constants.ITWEEN_PARAM_FROM, 1f,
				Constants.ITWEEN_PARAM_TO, 0f,
				Constants.ITWEEN_PARAM_TIME, this.animationFadeOutTime,
				Constants.ITWEEN_PARAM_DELAY, this.animationWaitTime,
				Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateAlpha", 
				Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject,
				Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteEffect",
				Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
				)
			);
		}

		/// <summary>
		/// エフェクトが終了した際にアクション
		/// </summary>
		public void OnCompleteEffect ()
		{
			if (this.callback != null) {
				this.callback ();
			}
			this.gameObject.SetActive (false);
			// Undoes the rotation so that the next StartEffect, which rotates to the same absolute
			// Z, turns the star again instead of finding it already there.
			this.imageStarLight.gameObject.transform.Rotate (new Vector3(0, 0, -this.animationRotateValue));
		}
	}
}
