/*
 * Pops up a detail panel for one puzzle character. Show fills the attribute icon, name, rarity
 * stars, race icon and skill lines from a PawnStatusData, then fades the panel in, and Hide fades
 * it out. Both fades are iTween value tweens that call UpdateAlpha by name on every step. The
 * alpha field keeps the latest value, so a fade started part-way through another continues from
 * the current opacity. When the fade-out finishes, OnCompleteHide deactivates the object and
 * reports back to the BasePuzzleController.
 */
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	public class SkillDetailWindow : MonoBehaviour
	{
		#region Constant

		/// <summary>
		/// Format for the level line: the current level inside a rich-text color tag, then a slash
		/// and the maximum. For example, level 3 of 5 gives a colored 3 followed by /5.
		/// </summary>
		private const string SkillLevel = "<color=#ff4488>{0}</color>/{1}";
		/// <summary>
		/// Filled with the number of pieces left before the skill fires, which Show computes.
		/// </summary>
		private const string SkillRemainingCount = "発動まであと{0}ピース";

		#endregion

		#region UnityInspector
	
		/// <summary>
		/// Receives OnCompleteHideSkillDetail once a fade-out has finished.
		/// </summary>
		[SerializeField] private BasePuzzleController ctrl;

		[SerializeField] private Image imageSkillWindow;
		[SerializeField] private Image imageCharaNameWindow;
		[SerializeField] private Image imageAttrIcon;
		[SerializeField] private Text textCharaName;
		[SerializeField] private Image[] imageRealityStars;
		[SerializeField] private Image imageRaceIcon;
		[SerializeField] private Image imageSkillLabel;
		[SerializeField] private Text textSkillLabel;
		[SerializeField] private Text textSkillNon;

		[SerializeField] private Text textSkillLevelLabel;
		[SerializeField] private Text textSkillLevel;
		[SerializeField] private Text textSkillCountLabel;
		[SerializeField] private Text textSkillCount;
		[SerializeField] private Text textSkillDescription;
		[SerializeField] private Text textSkillRemainingCount;

		[SerializeField] private Sprite[] spriteAttrs;
		[SerializeField] private Sprite[] spriteRaces;
		[SerializeField] private Sprite spriteDarkStar;
		[SerializeField] private Sprite spriteLightStar;

		#endregion

		#region VariableDeclaration
	
		// 現在のアルファ値
		private float alpha;

		#endregion


		/// <summary>
		/// Starts hidden and fully transparent, so every element matches the alpha field before the
		/// first Show.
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
		/// スキル詳細の表示.
		/// </summary>
		public void Show(PawnStatusData statusData)
		{
			// Stops any fade still running, such as a Hide in progress, so two tweens never drive
			// UpdateAlpha at once; the new fade then starts from the current alpha.
			if(gameObject.GetComponent<iTween>() != null) {
				iTween.Stop(gameObject);
			}

			// The enum value is used directly as an index, so spriteAttrs, and spriteRaces below,
			// must be ordered to match the enum values.
			imageAttrIcon.sprite = spriteAttrs[(int)statusData.attr];
			textCharaName.text = statusData.name;

			// Lights as many stars as the reality value. With 5 star images and reality 3, stars 0
			// to 2 get the light sprite and stars 3 and 4 the dark one.
			for (int i = 0; i < imageRealityStars.Length; i++) {
				if(i < statusData.reality) {
					imageRealityStars[i].sprite = spriteLightStar;
				} else {
					imageRealityStars[i].sprite = spriteDarkStar;
				}
			}

			imageRaceIcon.sprite = spriteRaces[(int)statusData.race];

			// A negative skillMaxTurn means the character has no skill, so only the no-skill text
			// is shown and every other skill line is hidden; otherwise the reverse.
			if(statusData.skillMaxTurn < 0) {
				textSkillNon.gameObject.SetActive(true);
				textSkillLevelLabel.gameObject.SetActive(false);
				textSkillLevel.gameObject.SetActive(false);
				textSkillCountLabel.gameObject.SetActive(false);
				textSkillCount.gameObject.SetActive(false);
				textSkillDescription.gameObject.SetActive(false);
				textSkillRemainingCount.gameObject.SetActive(false);
			} else {
				textSkillNon.gameObject.SetActive(false);
				textSkillLevelLabel.gameObject.SetActive(true);
				textSkillLevel.gameObject.SetActive(true);
				textSkillCountLabel.gameObject.SetActive(true);
				textSkillCount.gameObject.SetActive(true);
				textSkillDescription.gameObject.SetActive(true);
				textSkillRemainingCount.gameObject.SetActive(true);
				
				textSkillLevel.text = string.Format(SkillLevel, statusData.allySkill.skillLevel, statusData.allySkill.skillMaxLevel);
				textSkillCount.text = string.Empty + statusData.skillMaxTurn;
				textSkillDescription.text = statusData.allySkill.skillDescription;
				// Remaining pieces are the maximum minus the current count. For example,
				// skillMaxTurn 5 and skillTurn 2 shows 3.
				textSkillRemainingCount.text = string.Format(SkillRemainingCount, statusData.skillMaxTurn - statusData.skillTurn);
			}

			// The object must be active for the tween added to it to run.
			gameObject.SetActive(true);
			
			// Fades from the current alpha to 1 over 0.2 seconds. The update callback is looked up
			// by the string UpdateAlpha, so renaming that method breaks the fade.
			iTween.ValueTo(gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, alpha,
			                                      Constants.ITWEEN_PARAM_TO, 1.0f,
			                                      Constants.ITWEEN_PARAM_TIME, 0.2f,
			                                      Constants.ITWEEN_PARAM_ON_UPDATE, "UpdateAlpha",
			                                      Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));
		}

		/// <summary>
		/// Fades the panel out. The object stays active until the fade completes.
		/// </summary>
		public void Hide()
		{
			if(gameObject.GetComponent<iTween>() != null) {
				iTween.Stop(gameObject);
			}

			// Fades from the current alpha to 0 over 0.2 seconds, then calls OnCompleteHide by
			// name.
			iTween.ValueTo(gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, alpha,
			                                       Constants.ITWEEN_PARAM_TO, 0.0f,
			                                       Constants.ITWEEN_PARAM_TIME, 0.2f,
			                                       Constants.ITWEEN_PARAM_ON_UPDATE, "UpdateAlpha",
			                                       Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
			                                       Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteHide",
			                                       Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));				                                       
		}

		/// <summary>
		/// Completion callback of Hide's tween, found by name, so the name must stay. It
		/// deactivates the panel first and only then notifies the controller.
		/// </summary>
		public void OnCompleteHide()
		{
			gameObject.SetActive(false);
			ctrl.OnCompleteHideSkillDetail();
		}
		
		/// <summary>
		/// アルファ値の更新.
		/// </summary>
		public void UpdateAlpha(float alpha)
		{
			// Stored so the next Show or Hide can start its fade from this value.
			this.alpha = alpha;

			// Images are tinted pure white with the given alpha, which replaces any tint they had.
			Color color = new Color(1.0f, 1.0f, 1.0f, alpha);
			imageSkillWindow.color = color;
			imageCharaNameWindow.color = color;
			imageAttrIcon.color = color;
			imageRaceIcon.color = color;
			imageSkillLabel.color = color;

			foreach (Image img in imageRealityStars) {
				img.color = color;
			}

			// Texts keep their own RGB and change only their alpha.
			textCharaName.color = new Color(textCharaName.color.r, textCharaName.color.g, textCharaName.color.b, alpha);
			textSkillLabel.color = new Color(textSkillLabel.color.r, textSkillLabel.color.g, textSkillLabel.color.b, alpha);
			textSkillNon.color = new Color(textSkillNon.color.r, textSkillNon.color.g, textSkillNon.color.b, alpha);

			textSkillLevelLabel.color = new Color(textSkillLevelLabel.color.r, textSkillLevelLabel.color.g, textSkillLevelLabel.color.b, alpha);
			textSkillLevel.color = new Color(textSkillLevel.color.r, textSkillLevel.color.g, textSkillLevel.color.b, alpha);
			textSkillCountLabel.color = new Color(textSkillCountLabel.color.r, textSkillCountLabel.color.g, textSkillCountLabel.color.b, alpha);
			textSkillCount.color = new Color(textSkillCount.color.r, textSkillCount.color.g, textSkillCount.color.b, alpha);
			textSkillDescription.color = new Color(textSkillDescription.color.r, textSkillDescription.color.g, textSkillDescription.color.b, alpha);
			textSkillRemainingCount.color = new Color(textSkillRemainingCount.color.r, textSkillRemainingCount.color.g, textSkillRemainingCount.color.b, alpha);
		}
	}
}
