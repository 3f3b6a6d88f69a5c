/*
 * Builds the quest-result bonus screen from the quest-complete response held in DataManager, then
 * reveals newly won characters one at a time. Awake fills the drop, limit and clear panels, and
 * SetUpIcon queues in pawnIndexList each character slot that lies past
 * navigationScript.CurrentOpenIndex, in ascending slot order. The reveal runs as a chain of
 * callbacks. CompleteSlideInHandler opens the head of the queue, and the open effect calls
 * CompleteShowCharaAnimation. That method either hands a new character to navigationScript or
 * dequeues and moves on, sliding the limit or clear panel in when the queue reaches its section.
 * isAnimating is cleared once the queue is empty and no panel that has bonuses is still hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;
using StansAssets.Animation;

public class ResultBonus : CanvasResultBase
{
	/// <summary>
	/// Slot identifiers ordered drop, then limit, then clear. Range checks such as index &gt;=
	/// LIMIT_1 depend on this order, and a DROP value equals its position in the drop_bonus list.
	/// </summary>
	public enum ResultBonusIndex
	{
		NONE = -1,
		DROP_1 = 0,
		DROP_2 = 1,
		DROP_3 = 2,
		DROP_4 = 3,
		DROP_5 = 4,
		DROP_6 = 5,
		DROP_7 = 6,
		DROP_8 = 7,
		DROP_9 = 8,
		DROP_10 = 9,
		LIMIT_1 = 10,
		LIMIT_2 = 11,
		LIMIT_3 = 12,
		LIMIT_4 = 13,
		LIMIT_5 = 14,
		CLEAR_1 = 15,
		CLEAR_2 = 16,
		CLEAR_3 = 17,
		CLEAR_4 = 18
	}
	/// <summary>
	/// Drop slots form two rows of maxDrop / 2 = 5. For example, index 6 (DROP_7) lands in the
	/// second row as BonusItem2.
	/// </summary>
	private static int maxDrop = 10;
	private static int maxLimit = 5;

	/// <summary>
	/// Pending character reveals, head first. SetUpIcon fills it during Awake, and
	/// CompleteShowCharaAnimation consumes it.
	/// </summary>
	private List<ResultBonusIndex> pawnIndexList;
	/// <summary>
	/// Maps a sphere group_id to a sprite name under the common texture path. A group_id outside 1
	/// to 7 throws in BonusItemImage.
	/// </summary>
	private Dictionary<int, string> effectResDictonary;
	/// <summary>
	/// Reveal sound for each drop or limit slot that holds a character, keyed by slot. Clear-bonus
	/// characters get no entry, so their reveal plays no sound.
	/// </summary>
	private Dictionary<ResultBonusIndex, SeNum> bonusPawnSeDictionary;
	/// <summary>
	/// Maps rarity to the reveal sound. SetUpDropBonus and SetUpLimitBonus throw on a rarity
	/// outside 1 to 6.
	/// </summary>
	private Dictionary<int, SeNum> pawnRealitySeDictionary;

	[SerializeField]
	private GameObject dropBonus;
	[SerializeField]
	private GameObject limitBonus;
	[SerializeField]
	private GameObject clearBonus;
	[SerializeField]
	private GameObject dropBonusList1;
	[SerializeField]
	private GameObject dropBonusList2;
	[SerializeField]
	private GameObject limitBonusList;

	public ResultBonus() : base()
	{
		pawnIndexList = new List<ResultBonusIndex>();
		effectResDictonary = new Dictionary<int, string>()
		{
			{ 1, "sphere_statusup" },
			{ 2, "sphere_debuffresist" },
			{ 3, "sphere_debuff" },
			{ 4, "sphere_recovery" },
			{ 5, "sphere_piececount" },
			{ 6, "sphere_damageup" },
			{ 7, "sphere_reduction" }
		};
		bonusPawnSeDictionary = new Dictionary<ResultBonusIndex, SeNum>();
		pawnRealitySeDictionary = new Dictionary<int, SeNum>()
		{
			{ 1, SeNum.GET_CHARACTER_1_OR_2 },
			{ 2, SeNum.GET_CHARACTER_1_OR_2 },
			{ 3, SeNum.GET_CHARACTER_3 },
			{ 4, SeNum.GET_CHARACTER_4 },
			{ 5, SeNum.GET_CHARACTER_5 },
			{ 6, SeNum.GET_CHARACTER_5 }//いったん、プラチナも★５で返却する.
		};
	}

	protected override void Awake()
	{
		base.Awake();

		// Without a response or result, nothing is filled in and the panels keep their scene
		// state.
		if (DataManager.QuestCompleteResponse != null && DataManager.QuestCompleteResponse.result != null)
		{
			if (ShouldShowDropBonus())
			{
				SetUpDropBonus(DataManager.QuestCompleteResponse.result.drop_bonus);
			}
			// All three panels are hidden after setup and re-shown below, once pawnIndexList is
			// complete.
			dropBonus.SetActive(false);

			if (ShouldShowLimitBonus())
			{
				SetUpLimitBonus(DataManager.QuestCompleteResponse.result.limit_bonus);
			}
			limitBonus.SetActive(false);

			if (ShouldShowClearBonus())
			{
				SetUpClearBonus(DataManager.QuestCompleteResponse.result.clear_bonus);
			}
			clearBonus.SetActive(false);

			//ここで、ボーナスを表示させるかさせないかを判定させる
			if (ShouldShowDropBonus())
			{
				dropBonus.SetActive(true);
			}
			// The limit panel is shown at once when no reveal is pending or the first pending
			// reveal is already in the limit or clear section. Otherwise it stays hidden until a
			// slide-in brings it. For example, a first pending DROP_3 keeps it hidden.
			if ((ShouldShowLimitBonus() && pawnIndexList.Count != 0 && pawnIndexList[0] >= ResultBonusIndex.LIMIT_1) || (ShouldShowLimitBonus() && pawnIndexList.Count == 0))
			{
				limitBonus.SetActive(true);
			}
			// Same rule for the clear panel: it is shown now only if nothing is pending or the
			// first pending reveal is a clear slot.
			if ((ShouldShowClearBonus() && pawnIndexList.Count != 0 && pawnIndexList[0] >= ResultBonusIndex.CLEAR_1) || (ShouldShowClearBonus() && pawnIndexList.Count == 0))
			{
				clearBonus.SetActive(true);
			}
		}
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
	}

	/// <summary>
	/// Also the iTween completion target of MoveLimitBonus and MoveClearBonus, so every slide-in
	/// resumes the chain: next pending character, else the next hidden panel with bonuses, else the
	/// end of animation.
	/// </summary>
	protected override void CompleteSlideInHandler()
	{
		isMovementAnimating = false;
		if (pawnIndexList.Count != 0)
		{
			StartOpenChara(pawnIndexList[0]);
		}
		else
		{
			//キャラを全て表示したので、次のをだすか否か
			if (ShouldShowLimitBonus() && !limitBonus.activeInHierarchy)
			{
				MoveLimitBonus();
			}
			else if (ShouldShowClearBonus() && !clearBonus.activeInHierarchy)
			{
				MoveClearBonus();
			}
			else //表示するものがないので、完了させる
			{
				isAnimating = false;
			}
		}
	}

	/// <summary>
	/// Plays the open effect on the slot's character icon. The effect's completion callback calls
	/// CompleteShowCharaAnimation, which continues the reveal chain.
	/// </summary>
	private void StartOpenChara(ResultBonusIndex index)
	{
		GFTLog.D("StartOpenChara Index:" + index, true);

		GameObject parentObject = BonusItemObject(index);
		GameObject mapObject = GameObjectHelper.FindDeep(parentObject, "ImageOrb");
		GameObject icon = GameObjectHelper.FindDeep(parentObject, "CharaIcon", true);

		//SE再生
		if (bonusPawnSeDictionary.ContainsKey(index))
		{
			SoundManager.PlaySE(bonusPawnSeDictionary[index]);
		}

		//エフェクト
		string effectResPath = "Prefabs/Result/EffectOpenPawn";
		GameObject newObj = (GameObject)GameObject.Instantiate((GameObject)Resources.Load(effectResPath));
		newObj.name = "EffectOpenPawn";

		newObj.GetComponent<RectTransform>().localScale = Vector3.one;

		// The effect takes the icon's parent, anchors and position so it sits on the icon.
		// SetSiblingIndex(0) makes it draw first among its siblings, so behind them.
		newObj.transform.SetParent(icon.transform.parent);
		RectTransform iconRectTrans = icon.GetComponent<RectTransform>();
		newObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(iconRectTrans.anchoredPosition3D.x, iconRectTrans.anchoredPosition3D.y, iconRectTrans.anchoredPosition3D.z);
		newObj.GetComponent<RectTransform>().anchorMax = new Vector2(iconRectTrans.anchorMax.x, iconRectTrans.anchorMax.y);
		newObj.GetComponent<RectTransform>().anchorMin = new Vector2(iconRectTrans.anchorMin.x, iconRectTrans.anchorMin.y);
		newObj.transform.SetSiblingIndex(0);
		newObj.GetComponent<EffectOpenPawn>().PlayOpenAnimation(mapObject, icon, () =>
		{
			CompleteShowCharaAnimation(icon);
		});
	}

	private void CompleteShowCharaAnimation(GameObject icon)
	{
		GFTLog.D("CompleteShowCharaAnimation", true);

		//NEW表示
		GameObject newObj = GameObjectHelper.FindDeep(icon, "ImageNew", true);

		// A new character is handed to navigationScript with the head left in the queue. Only the
		// non-new branch below dequeues and continues.
		if (newObj.activeInHierarchy)
		{
			//ニューを表示する
			CompleteOpenNewChara(pawnIndexList[0]);
		}
		else
		{
			pawnIndexList.RemoveAt(0);
			if (pawnIndexList.Count != 0)
			{

				//最大ボーナスチェック
				ResultBonusIndex nextIndex = pawnIndexList[0];
				// When the next pending slot belongs to a section whose panel is still hidden,
				// that panel slides in first. Its slide-in completion then opens the character
				// through CompleteSlideInHandler.
				if(nextIndex >= ResultBonusIndex.LIMIT_1 && nextIndex <= ResultBonusIndex.LIMIT_5 && !limitBonus.activeInHierarchy)
				{
					MoveLimitBonus();
				}
				else if(nextIndex > ResultBonusIndex.CLEAR_1 && !limitBonus.activeInHierarchy)
				{
					MoveLimitBonus();
				}
				else if (nextIndex >= ResultBonusIndex.CLEAR_1 && nextIndex <= ResultBonusIndex.CLEAR_4 && !clearBonus.activeInHierarchy)
				{
					MoveClearBonus();
				}
				else
				{
					StartOpenChara(pawnIndexList[0]);
				}
			}
			else
			{
				//キャラを全て表示したので、次のをだすか否か
				if (ShouldShowLimitBonus() && !limitBonus.activeInHierarchy) 
				{
					MoveLimitBonus();
				}
				else if (ShouldShowClearBonus() && !clearBonus.activeInHierarchy)
				{
					MoveClearBonus();
				}
				else //表示するものがないので、完了させる
				{
					isAnimating = false;
				}
			}
		}
	}

	/// <summary>
	/// Activates the limit panel fully transparent and aligns its x with the drop panel. It then
	/// tweens in from local x 350 to its current position. StartMove restores opacity at the start,
	/// and completion calls CompleteSlideInHandler.
	/// </summary>
	private void MoveLimitBonus()
	{
		limitBonus.SetActive(true);
		isMovementAnimating = true;

		ComUtil.ChangeColorOfAllObject(limitBonus, new Color(1.0f, 1.0f, 1.0f, 0.0f));
		//位置をあわせる
		RectTransform dropRect = dropBonus.GetComponent<RectTransform>();
		RectTransform limitRect = limitBonus.GetComponent<RectTransform>();
		limitRect.anchoredPosition3D = new Vector3(dropRect.anchoredPosition3D.x, limitRect.anchoredPosition3D.y, limitRect.anchoredPosition3D.z);

		iTween.MoveFrom(limitBonus, iTween.Hash(
			"x", (float)350.0,
			"time", Constants.ANIMATION_TIME,
			"islocal", true,
			Constants.ITWEEN_PARAM_ON_START, "StartMove",
			Constants.ITWEEN_PARAM_ON_START_PARAMS, limitBonus,
			Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject,
			Constants.ITWEEN_PARAM_ON_COMPLETE, "CompleteSlideInHandler",
			Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
		));
	}

	/// <summary>
	/// Same slide-in as MoveLimitBonus, for the clear panel.
	/// </summary>
	private void MoveClearBonus()
	{
		clearBonus.SetActive(true);
		isMovementAnimating = true;

		ComUtil.ChangeColorOfAllObject(clearBonus, new Color(1.0f, 1.0f, 1.0f, 0.0f));
		//位置をあわせる
		RectTransform dropRect = dropBonus.GetComponent<RectTransform>();
		RectTransform clearRect = clearBonus.GetComponent<RectTransform>();
		clearRect.anchoredPosition3D = new Vector3(dropRect.anchoredPosition3D.x, clearRect.anchoredPosition3D.y, clearRect.anchoredPosition3D.z);

		iTween.MoveFrom(clearBonus, iTween.Hash(
			"x", (float)350.0,
			"time", Constants.ANIMATION_TIME,
			"islocal", true,
			Constants.ITWEEN_PARAM_ON_START, "StartMove",
			Constants.ITWEEN_PARAM_ON_START_PARAMS, clearBonus,
			Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject,
			Constants.ITWEEN_PARAM_ON_COMPLETE, "CompleteSlideInHandler",
			Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
		));
	}

	/// <summary>
	/// iTween start callback. Opacity comes back one frame after the tween begins, so the panel
	/// stays invisible for that first frame.
	/// </summary>
	private void StartMove(GameObject obj)
	{
		CoroutineCommon.CallWaitForOneFrame(() =>
		{
			ComUtil.ChangeColorOfAllObject(obj, new Color(1.0f, 1.0f, 1.0f, 1.0f));
		});
	}

	/// <summary>
	/// Finds the character id in the response list for the slot's section, using
	/// IndexOfOriginalData for the position. NONE gets an empty CharaInfo.
	/// </summary>
	private void CompleteOpenNewChara(ResultBonusIndex index)
	{
		DorrotoGiftQuestCompleteResultData bonusData = DataManager.QuestCompleteResponse.result;

		CharaInfo chara;
		switch (index)
		{
			case ResultBonusIndex.DROP_1:
			case ResultBonusIndex.DROP_2:
			case ResultBonusIndex.DROP_3:
			case ResultBonusIndex.DROP_4:
			case ResultBonusIndex.DROP_5:
			case ResultBonusIndex.DROP_6:
			case ResultBonusIndex.DROP_7:
			case ResultBonusIndex.DROP_8:
			case ResultBonusIndex.DROP_9:
			case ResultBonusIndex.DROP_10:
				chara = new CharaInfo(bonusData.drop_bonus[IndexOfOriginalData(index)].pawn.id);
				break;
			case ResultBonusIndex.LIMIT_1:
			case ResultBonusIndex.LIMIT_2:
			case ResultBonusIndex.LIMIT_3:
			case ResultBonusIndex.LIMIT_4:
			case ResultBonusIndex.LIMIT_5:
				chara = new CharaInfo(bonusData.limit_bonus[IndexOfOriginalData(index)].pawn.id);
				break;
			case ResultBonusIndex.CLEAR_1:
			case ResultBonusIndex.CLEAR_2:
			case ResultBonusIndex.CLEAR_3:
			case ResultBonusIndex.CLEAR_4:
				chara = new CharaInfo(bonusData.clear_bonus[IndexOfOriginalData(index)].pawn.id);
				break;
			default:
				chara = new CharaInfo();
				break;
		}
		
		navigationScript.ShowNewChara(chara, index);
	}

	/// <summary>
	/// The three ShouldShow checks treat a null list and an empty list alike.
	/// </summary>
	private bool ShouldShowDropBonus()
	{
		return DataManager.QuestCompleteResponse.result.drop_bonus != null && DataManager.QuestCompleteResponse.result.drop_bonus.Count != 0;
	}

	private bool ShouldShowLimitBonus()
	{
		return DataManager.QuestCompleteResponse.result.limit_bonus != null && DataManager.QuestCompleteResponse.result.limit_bonus.Count != 0;
	}

	private bool ShouldShowClearBonus()
	{
		return DataManager.QuestCompleteResponse.result.clear_bonus != null && DataManager.QuestCompleteResponse.result.clear_bonus.Count != 0;
	}

	/// <summary>
	/// Resolves a slot's GameObject. DROP_7 (6) gives 6 % 5 + 1 = 2, so BonusItem2 in the second
	/// row. LIMIT_3 (12) gives 12 - 10 + 1 = 3, so BonusItem3. Every clear slot maps to the single
	/// BonusList object.
	/// </summary>
	private GameObject BonusItemObject(ResultBonusIndex index)
	{
		string bonusItemName = "BonusItem";
		if (index >= ResultBonusIndex.DROP_1 && index <= ResultBonusIndex.DROP_10)
		{
			int num = (int)index;
			bonusItemName += ((num % (int)(maxDrop / 2) + 1).ToString());

			if (num < (int)(maxDrop / 2))
			{
				return GameObjectHelper.FindDeep(dropBonusList1, bonusItemName);
			}
			
			return GameObjectHelper.FindDeep(dropBonusList2, bonusItemName);
		}
		else if (index <= ResultBonusIndex.LIMIT_5)
		{
			int num = (int)index - (int)ResultBonusIndex.LIMIT_1;
			bonusItemName += (num + 1).ToString();
			return GameObjectHelper.FindDeep(limitBonusList, bonusItemName);
		}
		else if (index <= ResultBonusIndex.CLEAR_4)
		{
			bonusItemName = "BonusList";
			return GameObjectHelper.FindDeep(clearBonus, bonusItemName);
		}
		return null;
	}

	/// <summary>
	/// Position of the slot within its own response list: DROP_4 gives 3, LIMIT_3 gives 2, CLEAR_2
	/// gives 1.
	/// </summary>
	private int IndexOfOriginalData(ResultBonusIndex index)
	{
		if (index >= ResultBonusIndex.DROP_1 && index <= ResultBonusIndex.DROP_10)
		{
			return (int)index;
		}
		else if (index <= ResultBonusIndex.LIMIT_5)
		{
			return (int)index - (int)ResultBonusIndex.LIMIT_1;
		}
		else if (index <= ResultBonusIndex.CLEAR_4)
		{
			return (int)index - (int)ResultBonusIndex.CLEAR_1;
		}
		return -1;
	}

	/// <summary>
	/// Fills all maxDrop slots. The first list.Count slots show their bonus, the rest are hidden,
	/// and entries past maxDrop are ignored.
	/// </summary>
	private void SetUpDropBonus(List<GiftQuestComplete_Drop_Bonus> list)
	{
		GFTLog.D("SetUpDropBonus", true);

		//ドロップの表示数で処理を判定させる

		if (list.Count > (int)(maxDrop / 2))
		{
			//上限の半分を超えたので、２段
			GameObject bottomSpace = GameObjectHelper.FindDeep(dropBonus, "BottomSpace", true);
		}
		else
		{
			// Five or fewer drops fit in the first row, so the second row is hidden.
			dropBonusList2.SetActive(false);
		}


		for (int i = 0; i < maxDrop; i++)
		{
			// Slot i maps to BonusItem(i % 5 + 1), in row 1 for i below 5. This matches
			// BonusItemObject, which must find the same object later.
			string itemName = "BonusItem" + ((i % (int)(maxDrop / 2)) + 1).ToString();

			GameObject parentObj;
			if (i < (int)(maxDrop / 2))
			{
				parentObj = GameObjectHelper.FindDeep(dropBonusList1, itemName);
			}
			else
			{
				parentObj = GameObjectHelper.FindDeep(dropBonusList2, itemName);
			}
			if (i < list.Count)
			{
				GiftQuestComplete_Drop_Bonus bonusItem = list[i];

				if (bonusItem.pawn != null)
				{
					CharaInfo chara = new CharaInfo(bonusItem.pawn.id);
					// The cast (ResultBonusIndex)i is DROP_{i+1}, the same key StartOpenChara uses
					// to look up the sound.
					bonusPawnSeDictionary.Add((ResultBonusIndex)i, pawnRealitySeDictionary[chara.Rarity]);

					SetUpIcon(bonusItem.pawn, null, null, null, bonusItem.type, parentObj, (bool)bonusItem.pawn.is_new, (ResultBonusIndex)i);
				}
				else
				{
					SetUpIcon(null, bonusItem.sphere, bonusItem.crystal, bonusItem.gold, bonusItem.type, parentObj, false, (ResultBonusIndex)i);
				}
			}
			else
			{
				//非表示
				parentObj.SetActive(false);
			}
		}
	}

	private void SetUpLimitBonus(List<GiftQuestComplete_Limit_Bonus> list)
	{
		GFTLog.D("SetUpLimitBonus", true);
		// Same as SetUpDropBonus, for one row of maxLimit slots, offset by LIMIT_1 so list item 0
		// becomes LIMIT_1 (10).
		for (int i = 0; i < maxLimit; i++)
		{
			string itemName = "BonusItem" + (i + 1).ToString();

			GameObject parentObj = GameObjectHelper.FindDeep(limitBonusList, itemName);
			if (i < list.Count)
			{
				GiftQuestComplete_Limit_Bonus bonusItem = list[i];

				if (bonusItem.pawn != null)
				{
					CharaInfo chara = new CharaInfo(bonusItem.pawn.id);
					bonusPawnSeDictionary.Add((ResultBonusIndex)(i + (int)ResultBonusIndex.LIMIT_1), pawnRealitySeDictionary[chara.Rarity]);

					SetUpIcon(bonusItem.pawn, null, null, null, bonusItem.type, parentObj, (bool)bonusItem.pawn.is_new, (ResultBonusIndex)(i + (int)ResultBonusIndex.LIMIT_1));
				}
				else
				{
					SetUpIcon(null, bonusItem.sphere, bonusItem.crystal, bonusItem.gold, bonusItem.type, parentObj, false, (ResultBonusIndex)(i + (int)ResultBonusIndex.LIMIT_1));
				}
			}
			else
			{
				//非表示
				parentObj.SetActive(false);
			}

		}
	}

	private void SetUpClearBonus(List<GiftQuestComplete_Clear_Bonus> list)
	{
		GFTLog.D("SetUpClearBonus list.Count:" + list.Count, true);
		GameObject parentObj = GameObjectHelper.FindDeep(clearBonus, "BonusList");

		// A single clear bonus shows its icon and text. Several show only text, one line each, and
		// never call SetUpIcon, so no clear character is queued in that case.
		if (list.Count == 1)
		{
			if (list[0].pawn != null)
			{
				SetUpIcon(list[0].pawn, null, null, null, list[0].type, parentObj, (bool)list[0].pawn.is_new, ResultBonusIndex.CLEAR_1);
			}
			else
			{
				SetUpIcon(null, list[0].sphere, list[0].crystal, list[0].gold, list[0].type, parentObj, false, ResultBonusIndex.CLEAR_1);
			}

			GameObject textObject = GameObjectHelper.FindDeep(parentObj, "TextFirstClearBonus");
			Text text = textObject.GetComponent<Text>();
			text.text = TextUtil.TextBlue(BonusTextString(list[0]));
		}
		else
		{
			//アイコンは表示させない
			GameObject iconObject = GameObjectHelper.FindDeep(parentObj, "BonusIcon");
			iconObject.SetActive(false);

			GameObject textObject = GameObjectHelper.FindDeep(parentObj, "TextFirstClearBonus");
			Text text = textObject.GetComponent<Text>();
			text.text = "";
			// Lines are joined with separators and no trailing newline, and the whole block is
			// coloured once at the end.
			for (int i = 0; i < list.Count; i++)
			{
				GiftQuestComplete_Clear_Bonus bonusItem = list[i];
				
				text.text += BonusTextString(bonusItem);
				if (i + 1 < list.Count)
				{
					text.text += "\n";
				}
			}
			text.text = TextUtil.TextBlue(text.text);
		}
	}

	/// <summary>
	/// Unknown types give an empty string. Pawn, sphere, crystal and gold read amount.Value, so
	/// amount must be set for them.
	/// </summary>
	private string BonusTextString(GiftQuestComplete_Clear_Bonus bonusItem)
	{
		if (bonusItem.type.Equals("pawn"))
		{
			return string.Format("{0}{1}体", bonusItem.pawn.data.name, bonusItem.amount.Value);
		}
		else if (bonusItem.type.Equals("sphere"))
		{
			return string.Format("{0}{1}個", bonusItem.sphere.data.name, bonusItem.amount.Value);
		}
		else if (bonusItem.type.Equals("coupon"))
		{
			return "クーポンA";
		}
		else if (bonusItem.type.Equals("crystal"))
		{
			return string.Format("クリスタル{0}個", bonusItem.amount.Value);
		}
		else if (bonusItem.type.Equals("gold"))
		{
			return string.Format("{0}ゴールド", bonusItem.amount.Value);
		}
		return "";
	}

	/// <summary>
	/// ドロップアイコンを設定する
	/// </summary>
	private void SetUpIcon(Game_Pawn_TableJson pawnData, Game_Sphere_TableJson sphereData, GiftQuestComplete_Bonus_Crystal crystalData, GiftQuestComplete_Bonus_Gold goldData, string type, GameObject bonusItem, bool isNew, ResultBonusIndex index)
	{
		// Character slots show the chara icon and hide the item image; every other type does the
		// reverse.
		if (type.Equals("pawn"))
		{
			GameObject icon = BonusCharaIcon(pawnData, bonusItem, isNew);
			icon.SetActive(true);
			GameObject item = BonusItemImage(null, null, null, type, bonusItem);
			item.SetActive(false);

			// Enum order decides this. A slot past navigationScript.CurrentOpenIndex keeps its
			// icon hidden with the orb showing and joins the queue. Drop, limit and clear setup
			// run in that order, so the queue stays in ascending slot order, which Awake and
			// CompleteShowCharaAnimation rely on.
			if (index > navigationScript.CurrentOpenIndex)
			{
				//もしコイツがCurrentOpenIndexより大きかったら、非表示にしておく
				icon.SetActive(false);

				GameObjectHelper.FindDeep(bonusItem, "ImageOrb", true).SetActive(true);

				pawnIndexList.Add(index);
			}
		}
		else
		{
			GameObject item = BonusItemImage(sphereData, crystalData, goldData, type, bonusItem);
			item.SetActive(true);
			GameObject icon = BonusCharaIcon(null, bonusItem, false);
			icon.SetActive(false);
		}
	}

	/// <summary>
	/// With no pawn, it only returns the icon object so the caller can hide it. Otherwise it fills
	/// the icon, loads the rarity orb sprite and hides the orb. SetUpIcon re-shows the orb for
	/// queued slots, and StartOpenChara hands it to the open effect.
	/// </summary>
	private GameObject BonusCharaIcon(Game_Pawn_TableJson pawn, GameObject bonusItem, bool isNew)
	{
		if (pawn == null)
		{
			return GameObjectHelper.FindDeep(bonusItem, "CharaIcon", true);
		}

		CharaIcon charaIcon = GameObjectHelper.FindDeep(bonusItem, "CharaIcon", true).GetComponent<CharaIcon>();
		charaIcon.SetInfo(new CharaInfo(pawn, 1), new CharaIconInfo()
		{
			useRarity = false,
			useNew = pawn.is_new.Value,
			useFavorite = false,
			usePartyCheck = false,
			useFavoriteCheck = false,
			useCostCheck = false
		});

		int rarity = pawn.data.rarity.Value;
		//レアリティに対応した背景色を設定する
		Image iconBgImage = GameObjectHelper.FindDeep(bonusItem, "ImageOrb", true).GetComponent<Image>();
		iconBgImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "orb_rank" + rarity);
		iconBgImage.gameObject.SetActive(false);//色ではなく、オーブを採用する後続改修のため、残しておく.

		return charaIcon.gameObject;
	}

	/// <summary>
	/// Sets the item sprite only for sphere, crystal, gold and bp; any other type keeps the
	/// existing sprite. The sphere case needs sphereData with a group_id present in
	/// effectResDictonary.
	/// </summary>
	private GameObject BonusItemImage(Game_Sphere_TableJson sphereData, GiftQuestComplete_Bonus_Crystal crystalData, GiftQuestComplete_Bonus_Gold goldData, string type, GameObject bonusItem)
	{
		Image itemImage = GameObjectHelper.FindDeep(bonusItem, "Item", true).GetComponent<Image>();
		if (!type.Equals("pawn"))
		{
			if (type.Equals("sphere"))
			{
				itemImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + effectResDictonary[(int)sphereData.group_id]);
			}
			else if (type.Equals("crystal"))
			{
				itemImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "icn_crystal");
			}
			else if (type.Equals("gold"))
			{
				itemImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "icn_gold");
			}
			else if (type.Equals("bp"))
			{
				itemImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "icn_BP");
			}
		}

		return itemImage.gameObject;
	}
}
