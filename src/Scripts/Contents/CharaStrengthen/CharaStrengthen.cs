/*
 * Runs the screen where a chosen base character is strengthened by consuming the selected material
 * characters. Init reads DataManager.Select_Pawn and DataManager.SelectMaterialCharaList, which
 * must be set beforehand. It fills the base character panel and the material icons, then previews
 * level, limit rate, experience and gold after strengthening. OnClickStrengthen checks gold and
 * asks for confirmation when any material has rarity 3 or more; PawnStrengthen then sends the
 * material ids through LoadPawnStrengthenProcedures. On success the player status is refreshed and
 * navigation moves to the result screen, while the back button clears the selection and pops this
 * canvas.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class CharaStrengthen : CanvasBase
{
	/// <summary>
	/// ゲージの最大幅
	/// </summary>
	private static readonly float EXP_GAUGE_WIDTH = 282f;

	/// <summary>
	/// 素材キャラクター
	/// </summary>
	[SerializeField]
	private List<CharaIcon> materialCharas;

	/// <summary>
	/// キャラクター強化条件
	/// </summary>
	[SerializeField]
	private GameObject conditionGroup;

	/// <summary>
	/// キャラクター強化ボタン
	/// </summary>
	[SerializeField]
	private Button strengthenButton;

	/// <summary>
	/// Init finds the base character's icon and stat labels under this object by child name, so
	/// those names must match.
	/// </summary>
	[SerializeField]
	private GameObject baseCharaGroup;

	#region Unity lifecycle

	protected override void Awake()
	{
		base.Awake();

		//１つ前のページに戻るボタン情報の設定
		if (this.backButton != null)
		{
			// Clears any handlers already on the button so that only the one added below runs on
			// tap.
			this.backButton.onClick.RemoveAllListeners();
			this.backButton.onClick.AddListener(() =>
			{
				SoundManager.PlaySE(SeNum.UI_POPUP_CLOSE);
				// Leaving by this button discards both the base selection and the chosen
				// materials, so the next visit starts empty.
				DataManager.DeselectPawn();
				DataManager.SelectMaterialCharaList.Clear();

				if (this.navigationScript != null)
				{
					this.navigationScript.PopCanvas();
				}
			});
		}
	}

	public override void Init()
	{
	    // Select_Pawn is dereferenced without a check, so a base character must already be
	    // selected when Init runs.
	    this.baseCharaGroup.FindDeep("CharaIcon").GetComponent<CharaIcon>()
	        .SetInfo(DataManager.Select_Pawn, new CharaIconInfo());

	    //選択キャラクターの名前表示
	    this.baseCharaGroup.FindDeep("TextCharaName").GetComponent<Text>().text = DataManager.Select_Pawn.CharaName;

	    //選択キャラクターの体力表示
	    this.baseCharaGroup.FindDeep("TextVitalValue").GetComponent<Text>().text = DataManager.Select_Pawn.Vitality.ToString();

	    //選択キャラクターの攻撃
	    this.baseCharaGroup.FindDeep("TextAttackValue").GetComponent<Text>().text = DataManager.Select_Pawn.Attack.ToString();

	    //選択キャラクターの回復
	    this.baseCharaGroup.FindDeep("TextRecoveryValue").GetComponent<Text>().text = DataManager.Select_Pawn.Recovery.ToString();

	    //選択キャラクターのコスト
	    this.baseCharaGroup.FindDeep("TextCostValue").GetComponent<Text>().text = DataManager.Select_Pawn.Cost.ToString();

	    //選択キャラクターの必殺技の表示
	    this.baseCharaGroup.FindDeep("TextSkillLevelBody").GetComponent<Text>().text = string.Format("{0}/{1}", DataManager.Select_Pawn.NormalSkillLevel.TextPink(), DataManager.Select_Pawn.NormalSkillMaxLevel);

		//選択中の素材キャラクターアイコン
		int count = 0;
		var iconInfo = new CharaIconInfo { useRarity = false };
		foreach (var partnerChara in DataManager.SelectMaterialCharaList)
		{
			// Materials beyond the number of icon slots are not displayed; the loop stops once
			// every slot is filled.
			if (count > this.materialCharas.Count - 1)
			{
				break;
			}

			this.materialCharas[count].SetInfo(partnerChara, iconInfo);
			count++;
		}

		//空の素材キャラクターアイコンをセット
		var dummyChara = new CharaInfo();
		// Placeholder shown in the empty material slots.
		dummyChara.SetDummyId(Constants.DummyPawnNum.MATERIAL);

		// Starts at the first unused slot: with 2 materials and 5 slots, slots 2 to 4 get the
		// placeholder.
		for (int i = count; i < this.materialCharas.Count; i++)
		{
			this.materialCharas[i].SetInfo(dummyChara, iconInfo);
		}

		//選択中の素材キャラクターから同じかスキルの同じキャラクターが含まれているか、通常スキルブーストのリストに含まれているグループに属するキャラクターなら『選択キャラクターのスキル素材効果』の文字表示
		bool matchSkill = DataManager.SelectMaterialCharaList.Any(c => DataManager.Select_Pawn.IsSamePawnGroup(c.Pawn) || DataManager.Select_Pawn.HasSameSkillPawn(c.Pawn) || c.Pawn.group.data.is_skillup_group.Value);
		// The skill label shows when at least one material shares the base's group, has a matching
		// skill or belongs to a skill-up group. An empty material list makes Any return false,
		// which hides it.
		this.conditionGroup.FindDeep("SkillLevelGroup").SetActive(matchSkill);

		//選択キャラクターの経験値ゲージとレベル表示
		var experience = DataManager.GetExperienceforStrengthen();
		// Experience and gold are computed once here and reused by the labels below.
		var goldAmount = DataManager.GetNeedGoldforStrengthen();

		// Shows the current level next to the level reached after adding the computed experience;
		// only the new level is passed through TextPink.
		this.conditionGroup.FindDeep("TextResultLevel").GetComponent<Text>().text = string.Format("Lv：{0} → {1}", DataManager.Select_Pawn.CurrentLevel, DataManager.Select_Pawn.LevelAfterStrengthen(experience).TextPink());

		//リミット解放率
		this.conditionGroup.FindDeep("TextResultLimit").GetComponent<Text>().text = string.Format("リミット：{0}% → {1}%", string.Format("{0:0.0}", DataManager.Select_Pawn.LimitRate / 10f), string.Format("{0:0.0}", DataManager.GetLimitRateforStrengthen() / 10f).TextPink());

		//経験値数値表示
		this.conditionGroup.FindDeep("TextExpValue").GetComponent<Text>().text = experience.ToString();

		//必要Gold数値表示
		this.conditionGroup.FindDeep("TextNeedGold").GetComponent<Text>().text = goldAmount.ToString();

		//次のレベルアップに必要なのこり経験値
		this.conditionGroup.FindDeep("TextNeedExpValue").GetComponent<Text>().text = string.Format("@{0}", DataManager.Select_Pawn.RemainExperienceToAfterStrengthenNextLevel(experience));

		//経験値ゲージ
		var imageMask = this.conditionGroup.FindDeep("ImageMask").GetComponent<RectTransform>();
		// The gauge width is EXP_GAUGE_WIDTH times the value from ExperienceValueAfterStrengthen,
		// and the height is kept. A value of 0.5 gives 141 of the 282 units.
		imageMask.sizeDelta = new Vector2(CharaStrengthen.EXP_GAUGE_WIDTH * DataManager.Select_Pawn.ExperienceValueAfterStrengthen(experience), imageMask.sizeDelta.y);

		//素材キャラクターを選択していたらキャラ強化ボタンを押せるようにする
		var canStrengthen = DataManager.SelectMaterialCharaList.Count > 0;
		// Disables the strengthen button while no material is selected.
		ComUtil.ButtonInteractableWithText(this.strengthenButton, canStrengthen);
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
	}

	#endregion //Unity lifecycle

	#region Other

	/// <summary>
	/// 戻るボタンを押した時の処理
	/// </summary>
	public void OnClickChange()
	{
		if (this.navigationScript != null)
		{
			SoundManager.PlaySE(SeNum.UI_TAP);
			// Calls DataManager.PopSelectPawn instead of the deselect-and-clear done by the back
			// button. Nothing happens when navigationScript is missing.
			DataManager.PopSelectPawn();
			this.navigationScript.PopCanvas();
		}
	}

	/// <summary>
	/// 素材キャラクターのボタンが押された時の処理
	/// </summary>
	public void OnTappedMaterialButton(int index)
	{
		if (this.navigationScript != null)
		{
			this.navigationScript.OnTappedButtonMaterialChara();
		}
	}

	/// <summary>
	/// 強化ボタンが押された時の処理
	/// </summary>
	public void OnClickStrengthen()
	{
		SoundManager.PlaySE(SeNum.UI_TAP);
		// Gold is checked first: with too little, a notice modal is shown and no request is sent.
		if (DataManager.UserLookupResponse.GoldCount < DataManager.GetNeedGoldforStrengthen())
		{
			this.ConfirmUnderGold();
			return;
		}

		//ジェマ以上が含まれているか
		var nameList = DataManager
			.SelectMaterialCharaList
			.Where((c) => c.Rarity >= 3)
			.Select((s) => s.CharaName)
			.ToArray();

		if (nameList != null && nameList.Length > 0)
		{
			this.ConfirmStrengthen(nameList);
			return;
		}

		// No modal is open on this path, so null tells PawnStrengthen there is nothing to close.
		this.PawnStrengthen(null);
	}

	private void ConfirmStrengthen(string[] nameList)
	{
		// Declared and set to null first so that the button delegates below can capture the
		// variable the returned modal is then stored in.
		ModalCommon modal = null;
		modal = ModalCommon.ShowConfirmStrengthen(nameList, new ModalCommonOptions()
		{
			useAutoClose = false,
			negativeButtonDelegate = () =>
			{
				if (modal != null)
				{
					// Cancel closes the modal without strengthening.
					modal.CloseTransition(() =>
					{
					});
				}
			},
			positiveButtonDelegate = () =>
			{
				// The modal is handed on so that it stays open during the request and is closed by
				// PawnStrengthen.
				this.PawnStrengthen(modal);
			}
		});
	}

	private void ConfirmUnderGold()
	{
		ModalCommon.ShowUnderGoldForStrengthen(new ModalCommonOptions());
	}

	private void PawnStrengthen(ModalCommon modal)
	{
		List<int> idList = DataManager.SelectMaterialCharaList.Select(c => c.UserPawn.id.Value).ToList();

		// If the base character is among its own materials, no request is sent; the error is
		// logged and any confirmation modal is closed.
		if (idList.Any(c => c == DataManager.Select_Pawn.UserPawn.id.Value))
		{
			GFTLog.E("select materials contain base pawn", true);

			if (modal != null)
			{
				modal.CloseTransition(() =>
				{
				});
			}

			return;
		}

		// Sends the material ids; the callback receives the message list and an error flag.
		new LoadPawnStrengthenProcedures(this)
			.AddPawnIdList(idList)
			.Start((messageList, IsError) =>
			{
				// On error it returns at once, leaving navigation unchanged.
				if (IsError)
				{
					return;
				}

				if (this.navigationScript != null)
				{
					// Refreshes the player status before the result screen is shown.
					this.navigationScript.UpdatePlayerStatus();
				}

				if (modal != null)
				{
					// With a confirmation modal open, the result screen opens only after the
					// modal's close transition finishes; otherwise it opens immediately.
					modal.CloseTransition(() =>
					{
						this.navigationScript.OnTappedButtonStrengthenResult();
					});
				}
				else
				{
					this.navigationScript.OnTappedButtonStrengthenResult();
				}
			});
	}

	#endregion //Other
}
