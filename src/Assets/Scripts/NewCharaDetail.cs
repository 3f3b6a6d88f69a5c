/*
 * Fills a character detail panel from a CharaInfo. InitPawnData first calls SetUpCharacterVisiual
 * for the new banner, rarity, main image, tags, element, name and race, then writes the level, the
 * four parameters and both skill texts. Child objects are found by name under this object on every
 * call, so the prefab's object names must match these strings. Element and race sprites are chosen
 * through two name maps built in the constructor and loaded from the common texture resource path.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Dorroto;
using static Dorroto.PriveFenClient.Sdk.Net.Message;
using System.Collections.Generic;
using Dorroto.PriveFenClient.PuzzleGame;

public class NewCharaDetail : CanvasResultBase
{
	/// <summary>
	/// タグの最大数
	/// </summary>
	private static int MAX_TAG = 3;
	/// <summary>
	/// Number of star toggles, named Star1 to Star6, that SetUpCharacterVisiual switches on or off.
	/// </summary>
	private static int MAX_RARITY = 6;
	
	/// <summary>
	/// Sprite names under the common texture path; an element or race missing from these maps makes
	/// the indexer in SetUpCharacterVisiual throw KeyNotFoundException.
	/// </summary>
	private Dictionary<Attribute, string> elementImageNameDictionary;
	private Dictionary<Races, string> raceImageNameDictionary;
	/// <summary>
	/// Label widths picked by ResizeSkillLabel: the narrower one when the character has a normal
	/// skill, the wider one when it has none.
	/// </summary>
	private static float NORMALSKILL_LABEL_WIDTH = 202f;
	private static float NON_NORMALSKILL_LABEL_WIDTH = 337f;

	public NewCharaDetail() : base()
	{
		elementImageNameDictionary = new Dictionary<Attribute, string>()
		{
			{ Attribute.FIRE,  "name_fire"  },
			{ Attribute.WATER, "name_water" },
			{ Attribute.WIND,  "name_wind"  },
			{ Attribute.LIGHT, "name_light" },
			{ Attribute.DARK,  "name_dark"  },
		};
		raceImageNameDictionary = new Dictionary<Races, string>()
		{
			{ Races.SPIRIT, "type_spirit"  },
			{ Races.GOD,    "type_divine"  },
			{ Races.DEVIL,  "type_magical" },
			{ Races.DRAGON, "type_dragon"  },
		};
	}	

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	protected override void CompleteSlideInHandler()
	{
		base.CompleteSlideInHandler();
		
		// Both flags are cleared after the base handler has run, and only then are the navigation
		// buttons refreshed, if a navigation script is set.
		isMovementAnimating = false;
		isAnimating = false;
		if(navigationScript != null)
			navigationScript.ChangeButton();
	}

	/// <summary>
	/// Every label is rewritten on each call, including blanking the skill texts when a skill is
	/// missing, so the panel can be refilled for another character without stale text.
	/// </summary>
	public void InitPawnData(CharaInfo charaInfo, bool is_new)
	{
		SetUpCharacterVisiual(charaInfo, is_new);

		// キャラレベル設定
		string charaLvString = string.Format("Lv：<size=30>{0}</size>/{1}",
		                                TextUtil.TextPink(charaInfo.CurrentLevel), 
		                                charaInfo.MaxLevel);
		GameObjectHelper.FindDeep(gameObject, "TextCharacterLevel").GetComponent<Text>().text = charaLvString;

		// パラメーター設定
		GameObjectHelper.FindGameObject(GameObjectHelper.FindDeep(gameObject, "CharacterParameter1"), "TextCharacterParameter").GetComponent<Text>().text = charaInfo.Vitality.ToString();
		GameObjectHelper.FindGameObject(GameObjectHelper.FindDeep(gameObject, "CharacterParameter2"), "TextCharacterParameter").GetComponent<Text>().text = charaInfo.Attack.ToString();
		GameObjectHelper.FindGameObject(GameObjectHelper.FindDeep(gameObject, "CharacterParameter3"), "TextCharacterParameter").GetComponent<Text>().text = charaInfo.Recovery.ToString();
		GameObjectHelper.FindGameObject(GameObjectHelper.FindDeep(gameObject, "CharacterParameter4"), "TextCharacterParameter").GetComponent<Text>().text = charaInfo.Cost.ToString();

		// 中央スキル設定
		ResizeSkillLabel(charaInfo.HasNormalSkill);
		if (charaInfo.HasNormalSkill)
		{
			  string skillLvString = string.Format("スキルLv：{0}/{1}",
				                                   TextUtil.TextPink(charaInfo.NormalSkillLevel),
		                                           charaInfo.NormalSkillMaxLevel);
			GameObjectHelper.FindDeep(gameObject, "TextSkillLevel").GetComponent<Text>().text = skillLvString;

			string skillCostString = string.Format("必要ピース：{0}", TextUtil.TextYellow(charaInfo.NormalSkillCost));
			GameObjectHelper.FindDeep(gameObject, "TextSkillCost").GetComponent<Text>().text = skillCostString;

			GameObjectHelper.FindGameObject(GameObjectHelper.FindDeep(gameObject, "CharacterNormalSkill"), "TextSkill").GetComponent<Text>().text = charaInfo.NormalSkillDescription;
		}
		else
		{
			GameObjectHelper.FindDeep(gameObject, "TextSkillLevel").GetComponent<Text>().text = "なし";
			GameObjectHelper.FindDeep(gameObject, "TextSkillCost").GetComponent<Text>().text = string.Empty;
			GameObjectHelper.FindDeep(GameObjectHelper.FindDeep(gameObject, "CharacterNormalSkill"), "TextSkill").GetComponent<Text>().text = string.Empty;
		}

		// 下部リーダースキル設定
		if (charaInfo.HasLeaderSkill)
		{
			GameObjectHelper.FindGameObject(GameObjectHelper.FindDeep(gameObject, "CharacterLeaderSkill"), "TextSkill").GetComponent<Text>().text = charaInfo.LeaderSkillDescription;
		}
		else
		{
			GameObjectHelper.FindDeep(GameObjectHelper.FindDeep(gameObject, "CharacterLeaderSkill"), "TextSkill").GetComponent<Text>().text = string.Empty;
		}
	}	

	private void SetUpCharacterVisiual(CharaInfo info, bool is_new)
	{
		// ニューキャラクターバナー
		GameObject image_new_banner = GameObjectHelper.FindDeep(gameObject, "ImageNewWindow", true).GetComponent<Image>().gameObject;
		image_new_banner.SetActive(is_new);
		
		// レアリティ
		var loadRarity = info.Rarity;
		Image rarityImage = GameObjectHelper.FindDeep(gameObject, "ImageRarityIcon", true).GetComponent<Image>();
		// The sprite name is "rarity_rank" followed by the rarity number, e.g. rarity 4 loads
		// rarity_rank4.
		rarityImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "rarity_rank" + loadRarity);
		for (int i = 0; i < MAX_RARITY; i ++)
		{
			Toggle star = GameObjectHelper.FindDeep(gameObject, string.Format("Star{0}", i + 1), true).GetComponent<Toggle>();
			// Stars below the rarity count are on: rarity 4 turns on Star1 to Star4 and turns off
			// Star5 and Star6.
			star.isOn = i < loadRarity ? true : false;
		}
		
		// キャラメインイメージ
		string mainImageUrl = info.MainImageUrl;
		Image mainImage = GameObjectHelper.FindDeep(gameObject, "ImageCharacter", true).GetComponent<Image>();
		// The main image is looked up by the name ComUtil.FilenameWithUrl derives from the URL and
		// sized by the main image constants.
		mainImage.sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(mainImageUrl),Constants.MAIN_IMAGE_SIZE_WIDTH, Constants.MAIN_IMAGE_SIZE_HEIGHT);
		
		// タグ設定
		int totalNumberOfTag = info.CountOfTag;
		for (int i = 0; i < MAX_TAG; i ++)
		{
			var tag = GameObjectHelper.FindDeep(gameObject, string.Format("CharacterTag{0}", i + 1), true);
			// Tags fill from the last slot backwards and show the last MAX_TAG tags: with 5 tags,
			// slots 1 to 3 show tag indexes 2, 3 and 4; with 1 tag, slots 1 and 2 are hidden and
			// slot 3 shows index 0.
			if (i + totalNumberOfTag - MAX_TAG >= 0)
			{
				tag.SetActive(true);			
				GameObjectHelper.FindGameObject(tag, "TextTag").GetComponent<Text>().text = TextUtil.TextBlack(info.NameOfTag(i + totalNumberOfTag - MAX_TAG));
			}
			else
			{
				tag.SetActive(false);
			}
		}
		
		// 属性
		var Element = EnumUtil.ValueOfAttribute(info.Element);
		Image elementImage = GameObjectHelper.FindDeep(gameObject, "ImageCharacterElement", true).GetComponent<Image>();
		elementImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + elementImageNameDictionary[Element]);
		
		// 名前
		GameObjectHelper.FindDeep(gameObject, "TextCharacterName").GetComponent<Text>().text = info.CharaName;

		// 種族
		var race = EnumUtil.ValueOfRaces(info.Race);
		Image raceImage = GameObjectHelper.FindDeep(gameObject, "ImageCharacterRace", true).GetComponent<Image>();
		raceImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + raceImageNameDictionary[race]);
	}

	private void ResizeSkillLabel(bool hasSkill)
	{
		Text text = GameObjectHelper.FindDeep(gameObject, "TextSkillLevel", true).GetComponent<Text>();
		var rt = text.GetComponent (typeof(RectTransform)) as RectTransform;
		// Only the width changes; the height keeps its current sizeDelta.y.
		rt.sizeDelta = new Vector2(hasSkill ? NORMALSKILL_LABEL_WIDTH : NON_NORMALSKILL_LABEL_WIDTH , rt.sizeDelta.y);
	}
}
