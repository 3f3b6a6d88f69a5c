/*
 * Drives the time gauge. SetTimer is fed the remaining seconds: it shows the rounded-up whole
 * seconds as a number sprite with a small pop, and updates the gauge fill and its green, yellow or
 * red sprite. The first positive time after a reset is kept in operateTime as the full duration
 * the gauge is measured against. PlayExtensionEffect switches the gauge to a rainbow sprite with
 * particles for 1.5 seconds, then hides the timer and runs an optional callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	public class Timer : MonoBehaviour
	{
		#region UnityInspector
	
		[SerializeField] private BasePuzzleController ctrl;
		[SerializeField] private Image imageTimeAmount;
		[SerializeField] private Image imageTimeNum;
		[SerializeField] private Image imageTimeEffectFrame;
		[SerializeField] private Sprite[] spriteTimeNums;
		[SerializeField] private Sprite spriteTimeAmountGreen;
		[SerializeField] private Sprite spriteTimeAmountYellow;
		[SerializeField] private Sprite spriteTimeAmountRed;
		[SerializeField] private Sprite spriteTimeAmountRainbow;
		[SerializeField] private ParticleSystem particleTime;

		#endregion

		#region VariableDeclaration
	
		// タイム画像表示用
		private int time;

		// タイムゲージ操作用
		private float operateTime;

		/// <summary>
		/// Callback from the latest PlayExtensionEffect call, run when that effect ends.
		/// </summary>
		private Action callback;

		#endregion


		/// <summary>
		/// Starts with particles stopped, a full green gauge, and the gauge, number, effect frame
		/// and timer object all hidden.
		/// </summary>
		private void Start()
		{
			if(particleTime.isPlaying) {
				particleTime.Stop();
			}
			particleTime.gameObject.SetActive(false);
			imageTimeAmount.fillAmount = 1;
			imageTimeAmount.sprite = spriteTimeAmountGreen;
			imageTimeAmount.gameObject.SetActive(false);
			imageTimeNum.gameObject.SetActive(false);

			imageTimeEffectFrame.gameObject.SetActive(false);
			gameObject.SetActive(false);
		}

		private void Update()
		{
			
		}

		//========================================================
		// Public Method
		//========================================================

		/// <summary>
		/// ゲージの表示.
		/// </summary>
		public void SetTimer(float setTime)
		{
			if(particleTime.isPlaying) {
				particleTime.Stop();
			}

			// A zero or negative time only clears the stored full duration, so the next positive
			// call starts a new measurement. Nothing is hidden here.
			if(setTime <= 0) {
				operateTime = 0;
				return;
			}
			// Only the first positive value counts as the full duration; later, smaller values
			// leave it alone.
			if (operateTime <= 0) {
				operateTime = setTime;
			}
			if(!gameObject.activeSelf) {
				gameObject.SetActive(true);
				imageTimeAmount.gameObject.SetActive(true);
				imageTimeNum.gameObject.SetActive(true);
			}

			// Rounded up: 2.3 seconds left shows 3, and the number changes to 2 only once 2.0 is
			// reached.
			int nowTime = Mathf.CeilToInt(setTime);
			SetTimerNum(nowTime);
			SetTimerGauge(setTime);
		}

		/// <summary>
		/// タイム表示の更新.
		/// </summary>
		private void SetTimerNum(int nowTime) 
		{
			// Returning on an unchanged value stops the scale pop below from restarting every
			// frame.
			if(nowTime == time) 
				return;
			time = nowTime;

			// Values outside 1 to the number of sprites hide the number. With 5 sprites, 8 seconds
			// left shows no digit.
			if(time > spriteTimeNums.Length || time <= 0) {
				if(imageTimeNum.gameObject.activeSelf) {
					imageTimeNum.gameObject.SetActive(false);
				}
				return ;
			}

			if(!imageTimeNum.gameObject.activeSelf) {
				imageTimeNum.gameObject.SetActive(true);
			}

			// The sprite index is the value minus one, so spriteTimeNums[0] is the image for 1.
			imageTimeNum.sprite = spriteTimeNums[time - 1];

			// Each time the shown second changes, the number scales in from 0.8 to its current
			// scale over 0.8 seconds.
			iTween.ScaleFrom(imageTimeNum.gameObject, iTween.Hash(Constants.ITWEEN_PARAM_X, 0.8f, 
			                                                      Constants.ITWEEN_PARAM_Y, 0.8f,
			                                                      Constants.ITWEEN_PARAM_TIME, 0.8f));
		}

		/// <summary>
		/// タイムゲージの更新.
		/// </summary>
		private void SetTimerGauge(float setTime)
		{
			// GameUtil.GetAmountValue computes the fill from the stored full duration and the time
			// left.
			float amountValue = GameUtil.GetAmountValue(operateTime, setTime);

			// More than 3 seconds is green, more than 1 up to 3 is yellow, and 1 or less is red.
			// For example, exactly 3.0 is yellow.
			if(setTime > 3.0f) {
				imageTimeAmount.sprite = spriteTimeAmountGreen;
			} else if(setTime > 1.0f) {
				imageTimeAmount.sprite = spriteTimeAmountYellow;
			} else {
				imageTimeAmount.sprite = spriteTimeAmountRed;
			}

			imageTimeAmount.fillAmount = amountValue;
		}

		/// <summary>
		/// ゲージをリセットさせて非表示にする
		/// </summary>
		public void ResetTimer()
		{
			imageTimeAmount.sprite = spriteTimeAmountGreen;
			imageTimeAmount.fillAmount = 1;
			gameObject.SetActive(false);
			// The root is hidden, but the gauge and number children are re-enabled, so they appear
			// as soon as the timer is shown again.
			imageTimeAmount.gameObject.SetActive(true);
			imageTimeNum.gameObject.SetActive(true);
		}

		//時間のゲージパーティクル表示
		public void PlayExtensionEffect(Action callback = null)
		{
			this.callback = callback;

			if(!gameObject.activeSelf) {
				gameObject.SetActive(true);
			}

			imageTimeAmount.sprite = spriteTimeAmountRainbow;
			imageTimeAmount.gameObject.SetActive(true);
			imageTimeEffectFrame.gameObject.SetActive(true);
			imageTimeNum.gameObject.SetActive(false);
			particleTime.gameObject.SetActive(true);
			particleTime.Play();
			// EndExtensionEffect is called by name after 1.5 seconds, so renaming it stops the
			// effect from ending.
			Invoke("EndExtensionEffect", 1.5f);
		}

		/// <summary>
		/// Hides the whole timer, including the gauge, and restores the green sprite before running
		/// the callback.
		/// </summary>
		private void EndExtensionEffect()
		{
			if(particleTime.isPlaying) {
				particleTime.Stop();
				particleTime.gameObject.SetActive(false);
			}

			gameObject.SetActive(false);
			imageTimeAmount.sprite = spriteTimeAmountGreen;
			imageTimeEffectFrame.gameObject.SetActive(false);
			imageTimeAmount.gameObject.SetActive(false);

			if (callback != null) {
				callback();
			}
		}
	
	}
}
