/*
 * Plays the cut-in shown when a character's skill fires. StartSkill sets attribute-specific frame,
 * back and light sprites, loads the character image and sets the skill name. It then starts upward
 * moves on the line effects, star effects and character, and fades everything in. From there the
 * sequence runs through callbacks: fade-in completion waits animationWaitTime, EndStartSkill fades
 * out, and OnCompleteEndStartSkill hides the object, releases the loaded character image and tells
 * the BasePuzzleController the animation is over.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	public class SkillStartEffect : MonoBehaviour
	{
		#region Constant

		/// <summary>
		/// The skill name followed by an exclamation mark.
		/// </summary>
		private const string SkillText = "{0}!";

		#endregion

		#region UnityInspector

		/// <summary>
		/// Notified through OnCompleteStartSkillAnimation at the very end of the sequence.
		/// </summary>
		[SerializeField] private BasePuzzleController ctrl;
		[SerializeField] private Image imageSkillFrame;
		[SerializeField] private Image imageSkillBack;
		[SerializeField] private Image imageSkillLight;
		[SerializeField] private GameObject[] objLineEffects;
		[SerializeField] private Image imageChara;
		[SerializeField] private GameObject[] objStarEffects;
		[SerializeField] private Image imageSkillWindow;
		[SerializeField] private Text textSkill;
		[SerializeField] private Sprite[] spriteFrames;
		[SerializeField] private Sprite[] spriteBacks;
		[SerializeField] private Sprite[] spriteLights;

		// imageCharaのパス
		private string imagePath;
		
		/// <summary>
		/// アニメーションのフェードイン時間
		/// </summary>
		[SerializeField, Header("アニメーションフェードイン時間")]
		private float animationFadeInTime = 0.2f;

		/// <summary>
		/// アニメーションの待機時間
		/// </summary>
		[SerializeField, Header("アニメーション待機時間")]
		private float animationWaitTime = 0.5f;

		/// <summary>
		/// アニメーションのフェードアウト時間
		/// </summary>
		[SerializeField, Header("アニメーションフェードアウト時間")]
		private float animationFadeOutTime = 0.2f;

		/// <summary>
		/// エフェクトのY軸の移動量の最小値
		/// </summary>
		[SerializeField, Header("Y軸の移動量の最小値")]
		private float startPosDifYMin = 0.5f;

		/// <summary>
		/// エフェクトのY軸の移動量の最大値
		/// </summary>
		[SerializeField, Header("Y軸の移動量の最大値")]
		private float startPosDifYMax = 3.0f;

		/// <summary>
		/// キャラのY軸の移動量
		/// </summary>
		[SerializeField, Header("キャラのY軸の移動量")]
		private float startCharaPosDifY = 3.0f;

		#endregion


		/// <summary>
		/// Starts hidden and transparent so nothing is visible before StartSkill.
		/// </summary>
		private void Start()
		{
			gameObject.SetActive(false);
			UpdateAlpha(0.0f);
		}

		private void Update()
		{

		}

		//========================================================
		// Public Method
		//========================================================

		/// <summary>
		/// スキル発動演出の開始.
		/// </summary>
		public void StartSkill(PawnStatusData statusData)
		{
			// Activated and set transparent first, so the fade-in below starts from invisible even
			// if an earlier run was cut off.
			gameObject.SetActive(true);
			UpdateAlpha(0.0f);

			SoundManager.PlaySE(SeNum.BATTLE_CHARACTER_ACT_SKILL);

			// The attribute enum indexes three parallel sprite arrays, which must all follow the
			// enum's order.
			int attrNum = (int)statusData.attr;
			imageSkillFrame.sprite = spriteFrames[attrNum];
			imageSkillBack.sprite = spriteBacks[attrNum];
			imageSkillLight.sprite = spriteLights[attrNum];

			// The path is kept so OnCompleteEndStartSkill releases the same image that was loaded
			// here.
			imagePath = statusData.imageMainPath;
			imageChara.sprite = DLImage.GetSprite(imagePath, 700, 700);

			textSkill.text = string.Format(SkillText, statusData.allySkill.skillName);

			// Each move lasts fade-in plus wait plus fade-out. With the defaults, 0.2 + 0.5 + 0.2
			// gives 0.9 seconds, so the effects keep drifting until about the end of the fade-out.
			PlayLineAnimation();
			PlayStarAnimation();
			PlayCharaAnimation();

			// Fades from 0 to 1 over animationFadeInTime. OnCompleteStartSkill is found by name
			// and starts the wait before the fade-out.
			iTween.ValueTo(gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, 0.0f,
			                                       Constants.ITWEEN_PARAM_TO, 1.0f,
			                                       Constants.ITWEEN_PARAM_TIME, animationFadeInTime,
			                                       Constants.ITWEEN_PARAM_ON_UPDATE, "UpdateAlpha",
			                                       Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
			                                       Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteStartSkill",
			                                       Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
		}

		/// <summary>
		/// Gives each line effect its own random rise, so they do not move in step.
		/// </summary>
		public void PlayLineAnimation()
		{
			foreach (GameObject obj in objLineEffects)
			{
				// A random offset between startPosDifYMin and startPosDifYMax, which is 0.5 to 3.0
				// by default.
				float yDif = UnityEngine.Random.Range(startPosDifYMin, startPosDifYMax);
				// MoveFrom places the object yDif below its current y and moves it linearly back
				// up to where it was. For example, an object at y 2.0 with yDif 1.5 starts at 0.5.
				iTween.MoveFrom(obj, iTween.Hash(Constants.ITWEEN_PARAM_Y, obj.transform.position.y - yDif, 
					                                Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.linear,
					                                Constants.ITWEEN_PARAM_TIME, animationFadeInTime + animationWaitTime + animationFadeOutTime));
			}
		}

		public void PlayStarAnimation()
		{
			foreach (GameObject obj in objStarEffects)
			{
				float yDif = UnityEngine.Random.Range(startPosDifYMin, startPosDifYMax);
				iTween.MoveFrom(obj, iTween.Hash(Constants.ITWEEN_PARAM_Y, obj.transform.position.y - yDif, 
				                                 Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.linear,
				                                 Constants.ITWEEN_PARAM_TIME, animationFadeInTime + animationWaitTime + animationFadeOutTime));
			}
		}

		/// <summary>
		/// The character rises by the fixed startCharaPosDifY instead of a random amount, easing
		/// out so it slows near its resting position.
		/// </summary>
		public void PlayCharaAnimation()
		{
			float yDif = UnityEngine.Random.Range(startPosDifYMin, startPosDifYMax);
			iTween.MoveFrom(imageChara.gameObject, iTween.Hash(Constants.ITWEEN_PARAM_Y, imageChara.gameObject.transform.position.y - startCharaPosDifY, 
			                                    Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeOutQuart,
			                                    Constants.ITWEEN_PARAM_TIME, animationFadeInTime + animationWaitTime + animationFadeOutTime));
		}

		/// <summary>
		/// Fades everything from 1 to 0 over animationFadeOutTime and ends in
		/// OnCompleteEndStartSkill, called by name.
		/// </summary>
		public void EndStartSkill()
		{
			iTween.ValueTo(gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, 1.0f,
			                                       Constants.ITWEEN_PARAM_TO, 0.0f,
			                                       Constants.ITWEEN_PARAM_TIME, animationFadeOutTime,
			                                       Constants.ITWEEN_PARAM_ON_UPDATE, "UpdateAlpha",
			                                       Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
			                                       Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteEndStartSkill",
			                                       Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
		}
		
		/// <summary>
		/// アルファ値の更新.
		/// </summary>
		public void UpdateAlpha(float alpha)
		{
			// All images are set to white with the given alpha, replacing their tint.
			Color color = new Color(1.0f, 1.0f, 1.0f, alpha);

			imageSkillFrame.color = color;
			imageSkillBack.color = color;
			imageSkillLight.color = color;

			// Line and star effects are whole objects, so their images are recolored through
			// GameUtil.ChangeColorOfAllImage with the same color.
			foreach (GameObject obj in objLineEffects) {
				GameUtil.ChangeColorOfAllImage(obj, color);
			}

			imageChara.color = color;

			foreach (GameObject obj in objStarEffects) {
				GameUtil.ChangeColorOfAllImage(obj, color);
			}

			imageSkillWindow.color = color;
			// The text keeps its RGB and changes only its alpha.
			textSkill.color = new Color(textSkill.color.r, textSkill.color.g, textSkill.color.b, alpha);
		}

		public void OnCompleteStartSkill()
		{
			// Holds the fully visible cut-in for animationWaitTime seconds before fading out.
			CoroutineCommon.CallWaitForSeconds(animationWaitTime, () => {
				EndStartSkill();
			});
		}

		public void OnCompleteEndStartSkill()
		{
			// Hidden first and the image released next, so the controller is only notified once
			// the effect is gone and its image freed.
			gameObject.SetActive(false);

			// 不要になったのでアイコン画像を破棄
			DLImage.ReleaseImage(imagePath);

			ctrl.OnCompleteStartSkillAnimation();
		}
	}
}
