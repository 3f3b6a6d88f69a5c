/*
 * Plays a one-shot strengthen sequence. A white mask fades out, then each material character icon
 * fades in one after another, flies to the main character while it shrinks and fades, and when the
 * last icon arrives an effect group and a white flare grow in. The flare then expands and the
 * object ends itself. Each stage is chained through iTween completion callbacks that name the next
 * public method on this object as a string, so those method names must stay in step with the
 * strings. A mouse-button release after play has started skips straight to the end, which stops
 * the remaining tweens, runs the caller's callback and destroys this object.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using StansAssets.Animation;

public class CharaStrengthenAnimation : MonoBehaviour
{
		#region Types
		#endregion

		#region Variables
		// 引き継ぎ

		[SerializeField]
		private Image imageLergeCircle;

		[SerializeField]
		private Image imageSmallCircle;

		[SerializeField]
		private Image imageBlueFlare;

		[SerializeField]
		private GameObject objEffectGroup;

		[SerializeField]
		private Image imageWhiteFlare;

		[SerializeField]
		private Image imageWhiteMask;

		[SerializeField]
		private Image imageMainChara;

		[SerializeField]
		private List<CharaIcon> iconMaterialCharaList;

		/// <summary>
		/// Durations in seconds for each stage. The icon fade delay is multiplied by the icon's
		/// position, so it spaces the icons apart rather than delaying them all by the same amount.
		/// </summary>
		[SerializeField]
		private float animationWhiteInTime;
		[SerializeField]
		private float animationIconFadeInTime;
		[SerializeField]
		private float animationIconFadeDelayTime;
		[SerializeField]
		private float animationIconMoveTime;
		[SerializeField]
		private float animationFlareFadeInTime;
		[SerializeField]
		private float animationWhiteOutTime;

		/// <summary>
		/// Number of icon slots filled from the selected materials in Awake. Only these icons are
		/// animated, and the flare waits until this many icons have finished moving.
		/// </summary>
		private int materialCount;

		/// <summary>
		/// Icons that have finished their move-and-shrink; compared with materialCount so that only
		/// the last arrival starts the flare.
		/// </summary>
		private int playedCount;

		/// <summary>
		/// World position of the main character image, captured in Awake and used as the
		/// destination every icon flies to.
		/// </summary>
		private Vector3 mainCharaPos = new Vector3();

		/// <summary>
		/// Set only when playback begins, so taps before PlayStrengthenAnimation are ignored.
		/// </summary>
		private bool isCanTap;
		
		/// <summary>
		/// Both colours are white, so alpha tweens change only opacity, and any tint on the images
		/// is replaced with white.
		/// </summary>
		private Color transparencyColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		private Color defaultColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

		/// <summary>
		/// Invoked once when the sequence ends, just before this object is destroyed.
		/// </summary>
		private Action callback;

		#endregion

		#region MonoBehaviour functions
		private void Awake()
		{
				// Everything starts hidden or see-through: the effects and flare appear only after
				// the icons, and each icon fades in from zero alpha.
				objEffectGroup.SetActive(false);
				imageWhiteFlare.color = transparencyColor;
				// The mask shows partly opaque until playback starts; its tween then restarts it
				// at full opacity.
				imageWhiteMask.color = new Color(1.0f, 1.0f, 1.0f, 0.8f);

				foreach (CharaIcon chara in iconMaterialCharaList)
				{
						chara.GetComponent<Image>().color = transparencyColor;
				}

				CharaIconInfo info = new CharaIconInfo();
				info.useRarity = false;
				info.useFavorite = false;

				// Materials fill the icon list from slot 0 in order, so the list must hold at
				// least as many icons as there are selected materials.
				foreach (CharaInfo chara in DataManager.SelectMaterialCharaList)   
				{
						iconMaterialCharaList[materialCount].SetInfo(chara, info);
						materialCount++;
				}
				
				// メインキャラの画像をApi反映//
				Vector2 sizeDelta = imageMainChara.gameObject.GetComponent<RectTransform>().sizeDelta;
				// Passes the image's RectTransform size to the loader so the sprite is requested
				// at the size of the slot it fills.
				imageMainChara.sprite = DLImage.GetSprite(DataManager.Select_Pawn.MainImageUrl, (int)sizeDelta.x, (int)sizeDelta.y);

				// メインキャラの初期位置保存 //
				mainCharaPos = new Vector3(imageMainChara.gameObject.transform.position.x, imageMainChara.gameObject.transform.position.y, imageMainChara.gameObject.transform.position.z);
		}

		private void Start()
		{
		}

		void Update()
		{
				if (isCanTap == false)
				{
						return;
				}

				// A left-button release after playback starts ends the sequence at once and skips
				// the remaining stages.
				if (Input.GetMouseButtonUp(0))
				{
						OnCompleteWhiteOut();
				}
		}
	
		#endregion

		#region Public methods

		public void SetCallback(Action callback)
		{
				this.callback = callback;
		}
		
		public void PlayStrengthenAnimation()
		{
				isCanTap = true;
				imageWhiteMask.gameObject.SetActive(true);
				
				// Fades the mask from fully opaque to clear; when that finishes, iTween calls
				// OnCompleteWhiteIn on this object by name.
				StansAssets.Animation.iTween.ValueTo(imageWhiteMask.gameObject, StansAssets.Animation.iTween.Hash(
						Constants.ITWEEN_PARAM_FROM, 1.0f,
						Constants.ITWEEN_PARAM_TO, 0.0f,
						Constants.ITWEEN_PARAM_TIME, animationWhiteInTime,
						Constants.ITWEEN_PARAM_ON_UPDATE, (Action<object>)(newValue =>
						{
								OnUpdateImageAlpha(imageWhiteMask, (float)newValue);
						}),
						Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject,
						Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteWhiteIn",
						Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject)
				);
		}

		public void OnCompleteWhiteIn()
		{
				// Staggers the icons: with a delay of 0.2 s, icons 0, 1 and 2 start fading at 0,
				// 0.2 and 0.4 s. With a materialCount of zero no tween starts here, so the chain
				// stops and only a tap ends the sequence.
				for (int i = 0; i < materialCount; ++i)
				{
						CharaIcon icon = iconMaterialCharaList[i];
						StansAssets.Animation.iTween.ValueTo(icon.gameObject, StansAssets.Animation.iTween.Hash(
								Constants.ITWEEN_PARAM_FROM, 0.0f,
								Constants.ITWEEN_PARAM_TO, 1.0f,
								Constants.ITWEEN_PARAM_TIME, animationIconFadeInTime,
								Constants.ITWEEN_PARAM_DELAY, animationIconFadeDelayTime * i,
								Constants.ITWEEN_PARAM_ON_UPDATE, (Action<object>)(newValue =>
								{
										// icon is declared inside the loop, so each closure
										// captures its own icon rather than the last one.
										OnUpdateImageAlpha(icon.gameObject.GetComponent<Image>(), (float)newValue);
								}),
								Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject,
								Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteIconFadeIn",
								Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, icon.gameObject,
								Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject)
						);
				}
		}

		/// <summary>
		/// The colour is rebuilt as white with the given alpha on every tween update.
		/// </summary>
		public void OnUpdateImageAlpha(Image image, float value)
		{
				image.color = new Color(1.0f, 1.0f, 1.0f, value);
		}

		public void OnUpdateObjAlpha(GameObject obj, float value)
		{
				ChangeColorOfAllImage(obj, new Color(1.0f, 1.0f, 1.0f, value));
		}

		/// <summary>
		/// Runs once per icon. Three tweens of the same length move the icon to the main character,
		/// fade it out and shrink it to a tenth. Only the scale tween carries the completion
		/// callback, so only that tween advances the count.
		/// </summary>
		public void OnCompleteIconFadeIn(GameObject obj)
		{
				StansAssets.Animation.iTween.MoveTo(obj, StansAssets.Animation.iTween.Hash(Constants.ITWEEN_PARAM_X, mainCharaPos.x,
						Constants.ITWEEN_PARAM_Y, mainCharaPos.y,
						Constants.ITWEEN_PARAM_Z, mainCharaPos.z,
						Constants.ITWEEN_PARAM_TIME, animationIconMoveTime)
				);

				StansAssets.Animation.iTween.ValueTo(obj, StansAssets.Animation.iTween.Hash(
						Constants.ITWEEN_PARAM_FROM, 1.0f,
						Constants.ITWEEN_PARAM_TO, 0.0f,
						Constants.ITWEEN_PARAM_TIME, animationIconMoveTime,
						Constants.ITWEEN_PARAM_ON_UPDATE, (Action<object>)(newValue =>
						{
								OnUpdateImageAlpha(obj.GetComponent<Image>(), (float)newValue);
						}),
						Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject)
				);

				StansAssets.Animation.iTween.ScaleTo(obj, StansAssets.Animation.iTween.Hash(Constants.ITWEEN_PARAM_X, 0.1f,
						Constants.ITWEEN_PARAM_Y, 0.1f,
						Constants.ITWEEN_PARAM_TIME, animationIconMoveTime,
						Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteIconMove",
						Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj,
						Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject)
				);
		}

		public void OnCompleteIconMove(GameObject obj)
		{
				// Hides the finished icon and counts it. With three materials, the first two calls
				// return here and the third starts the flare.
				playedCount++;
				obj.SetActive(false);

				if (playedCount < materialCount)
				{
						return;
				}

				objEffectGroup.SetActive(true);
				// Clears every image in the group right after activation, so the group does not
				// show at full opacity before its fade-in.
				ChangeColorOfAllImage(objEffectGroup, transparencyColor);

				StansAssets.Animation.iTween.ValueTo(objEffectGroup, StansAssets.Animation.iTween.Hash(
						Constants.ITWEEN_PARAM_FROM, 0.0f,
						Constants.ITWEEN_PARAM_TO, 1.0f,
						Constants.ITWEEN_PARAM_TIME, animationFlareFadeInTime,
						Constants.ITWEEN_PARAM_ON_UPDATE, (Action<object>)(newValue =>
						{
								OnUpdateObjAlpha(objEffectGroup, (float)newValue);
						}),
						Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject)
				);

				// ScaleFrom grows the group from a tenth of its size back to its set scale, in
				// step with the fade-in.
				StansAssets.Animation.iTween.ScaleFrom(objEffectGroup, StansAssets.Animation.iTween.Hash(Constants.ITWEEN_PARAM_X, 0.1f,
						Constants.ITWEEN_PARAM_Y, 0.1f,
						Constants.ITWEEN_PARAM_TIME, animationFlareFadeInTime
				));

				imageWhiteFlare.gameObject.SetActive(true);
				imageWhiteFlare.color = transparencyColor;

				StansAssets.Animation.iTween.ValueTo(imageWhiteFlare.gameObject, StansAssets.Animation.iTween.Hash(
						Constants.ITWEEN_PARAM_FROM, 0.0f,
						Constants.ITWEEN_PARAM_TO, 1.0f,
						Constants.ITWEEN_PARAM_TIME, animationFlareFadeInTime,
						Constants.ITWEEN_PARAM_ON_UPDATE, (Action<object>)(newValue =>
						{
								OnUpdateObjAlpha(imageWhiteFlare.gameObject, (float)newValue);
						}),
						Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject)
				);

				// Only this last tween of the stage carries the callback that continues to
				// OnCompleteFlareFadeIn.
				StansAssets.Animation.iTween.ScaleFrom(imageWhiteFlare.gameObject, StansAssets.Animation.iTween.Hash(Constants.ITWEEN_PARAM_X, 0.1f,
						Constants.ITWEEN_PARAM_Y, 0.1f,
						Constants.ITWEEN_PARAM_TIME, animationFlareFadeInTime,
						Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFlareFadeIn",
						Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject)
				);
		}

		public void OnCompleteFlareFadeIn()
		{
				// Blows the flare up to four times its size; completion ends the sequence.
				StansAssets.Animation.iTween.ScaleTo(imageWhiteFlare.gameObject, StansAssets.Animation.iTween.Hash(Constants.ITWEEN_PARAM_X, 4.0f,
						Constants.ITWEEN_PARAM_Y, 4.0f,
						Constants.ITWEEN_PARAM_TIME, animationWhiteOutTime,
						Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteWhiteOut",
						Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject)
				);
		}

		/// <summary>
		/// Reached either from the final tween or from a tap in Update, so tweens may still be
		/// running; StopITween halts them first.
		/// </summary>
		public void OnCompleteWhiteOut()
		{
				StopITween();

				if (callback != null)
				{
						// The callback runs before the global tween list is cleared and the object
						// is destroyed.
						callback.Invoke();
				}

				// iTween.tweens>0の場合、gameObjectを再度ONにした時点でiTweenが再実行されてしまう //
				// そのため強制消去まで一貫して処理する //
				iTween.tweens.Clear();

				Destroy(this.gameObject);
		}
	
		#endregion

		#region Private methods

		/// <summary>
		/// Stops tweens only on objects that currently carry an iTween component. Every icon in the
		/// list is checked, including icons beyond materialCount.
		/// </summary>
		private void StopITween()
		{
				if (imageWhiteMask.gameObject.GetComponent<iTween>() != null)
				{
						iTween.Stop(imageWhiteMask.gameObject);
				}
				if (imageWhiteFlare.gameObject.GetComponent<iTween>() != null)
				{
						iTween.Stop(imageWhiteFlare.gameObject);
				}
				if (objEffectGroup.GetComponent<iTween>() != null)
				{
						iTween.Stop(objEffectGroup);
				}
				foreach (CharaIcon icon in iconMaterialCharaList)
				{
						if (icon.gameObject.GetComponent<iTween>() != null)
						{
								iTween.Stop(icon.gameObject);
						}
				}
		}

		/// <summary>
		/// Walks the object and all its descendants depth-first and sets every Image's colour, so
		/// nested effect images fade together.
		/// </summary>
		public void ChangeColorOfAllImage(GameObject targetObject, Color color)
		{
				Image[] images = targetObject.GetComponents<Image>();

				foreach (Image image in images)
				{
						image.color = color;
				}
				for (int i = 0; i < targetObject.transform.childCount; i++)
				{
						ChangeColorOfAllImage(targetObject.transform.GetChild(i).gameObject, color);
				}
		}

		#endregion
}
