/*
 * Shows gacha draw results as a row of face-down card slots that are revealed one at a time.
 * InitPawnList fills one slot per result, loading the rarity orb and character icon but showing
 * "?" as the name. It also stores each slot's sound and name under its slot index. StartOpenChara
 * later plays that sound and an open effect, and writes the stored name when the effect finishes;
 * AlreadyOpenChara reveals leading slots instantly. InitPawnList must run first, since both reveal
 * paths read the dictionaries it fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;

public class ResultGacha : CanvasResultBase {

	[SerializeField]
	private GameObject[] gotCharaList;
	private int gotCharaCount;

	public int GotCharaCount {
		get {
			return gotCharaCount;
		}
	}

	private Dictionary<ResultGachaIndex, SeNum> gotCharaSeDictionary = new Dictionary<ResultGachaIndex, SeNum>();		// 項目を開けたときの再生音
	private Dictionary<ResultGachaIndex, string> gotCharaNameDictionary = new Dictionary<ResultGachaIndex, string>();
	/// <summary>
	/// Maps rarity to the reveal sound; only rarities 1 to 6 have entries, so any other rarity
	/// throws KeyNotFoundException when a slot's sound is looked up in InitPawnList.
	/// </summary>
	private Dictionary<int, SeNum> pawnRealitySeDictionary = new Dictionary<int, SeNum>() {
		{1, SeNum.GET_CHARACTER_1_OR_2},
		{2, SeNum.GET_CHARACTER_1_OR_2},
		{3, SeNum.GET_CHARACTER_3},
		{4, SeNum.GET_CHARACTER_4},
		{5, SeNum.GET_CHARACTER_5},
		{6, SeNum.GET_CHARACTER_5},
	};

	public enum ResultGachaIndex {
		NONE = -1,
		GACHA_1 = 0,
		GACHA_2,
		GACHA_3,
		GACHA_4,
		GACHA_5,
		GACHA_6,
		GACHA_7,
		GACHA_8,
		GACHA_9,
		GACHA_10,
		GACHA_11
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		// 親クラスのstart関数を呼び出す必要がなければcommentなどにしておく
		base.Start();

		
	}

	protected override void Update()
	{
		// 親クラスのupdate関数を呼び出す必要がなければcommentなどにしておく
		base.Update();
	}

	public void InitPawnList(List<Gacha_Play> gachaResultList)
	{
		gotCharaNameDictionary.Clear();
		gotCharaSeDictionary.Clear();

		// Counts the results passed in, not the number of slots.
		gotCharaCount = gachaResultList.Count;
		int i = 0;
		// Results fill slots in list order, so result i goes into gotCharaList[i]; a list longer
		// than gotCharaList throws IndexOutOfRangeException.
		foreach (Gacha_Play gachaResultData in gachaResultList) {
			GameObject charaObject = gotCharaList[i];
			SetUpImages(gachaResultData, charaObject);
		
			// キラキラの演出とテキスト名称の変更は、開けるタイミングで行う
			gotCharaSeDictionary.Add((ResultGachaIndex)i, pawnRealitySeDictionary[(int)gachaResultData.pawn_data.data.rarity.Value]);
			gotCharaNameDictionary.Add((ResultGachaIndex)i, gachaResultData.pawn_data.data.name);

			charaObject.FindDeep("TextCharaName").GetComponent<Text>().text = "?";
			charaObject.FindDeep("CharaIcon").SetActive(false);
			charaObject.FindDeep("ImageIcon").SetActive(true);
			i++;
		}

		// 11個目はガチャ売りきれ時によく使われているので、表示させない
		if (gachaResultList.Count != gotCharaList.Length ) {
			// Only the last slot is hidden; for example, 10 results in 11 slots hides slot 10.
			gotCharaList[gotCharaList.Length - 1].SetActive(false);
		}
	}

	/*
		ガチャ結果を基に、画像の設定
	*/
	private void SetUpImages(Gacha_Play gachaResultData, GameObject charaObject)
	{
		// Selects the orb sprite by rarity, e.g. rarity 3 loads "orb_rank3" under the common
		// texture path.
		var rarity = (int)gachaResultData.pawn_data.data.rarity;

		var iconImage = charaObject.FindDeep("ImageIcon").GetComponent<Image>();
		iconImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "orb_rank" + rarity);
		iconImage.gameObject.SetActive(true);
		iconImage.color = new Color(1.0f,1.0f,1.0f,1.0f);	// alpha値を255にしておく

		var charaIcon = charaObject.FindDeep("CharaIcon").GetComponent<CharaIcon>();
		CharaIconInfo iconInfo = new CharaIconInfo();
		iconInfo.useRarity = true;
		iconInfo.useNew = false;
		iconInfo.useFavorite = false;
		iconInfo.usePartyCheck = false;
		iconInfo.useFavoriteCheck = false;
		iconInfo.useCostCheck = false;
		charaIcon.SetInfo(new CharaInfo (gachaResultData.pawn_data.id), iconInfo);

		// The Image component is enabled here, so the badge's visibility depends only on the
		// is_new flag.
		charaObject.FindDeep("ImageNew").GetComponent<Image>().enabled = true;
		charaObject.FindDeep("ImageNew").SetActive(gachaResultData.is_new.Value);
	}

	/*
		カードをひっくり返す演出
	*/
	public void StartOpenChara(ResultGachaIndex index, Action callback = null)
	{
		GameObject gotChara = gotCharaList[(int)index];
		GameObject iconObj = gotChara.FindDeep("ImageIcon", false);
		GameObject charaObj = gotChara.FindDeep("CharaIcon");

		if (gotCharaSeDictionary.ContainsKey(index)) {
			SoundManager.PlaySE(gotCharaSeDictionary[index]);
		}

		string path = "Prefabs/Result/EffectOpenPawn";
		GameObject effectObject = Instantiate(Resources.Load<GameObject>(path));
		effectObject.name = "EffectOpenPawn";
		// The effect is placed beside CharaIcon under the same parent; sibling index 0 makes it
		// draw before (behind) its siblings.
		effectObject.transform.SetParent(charaObj.transform.parent, false);
		effectObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.up * 10f;		// 浮いたカードの演出の位置調整
		effectObject.transform.SetSiblingIndex(0);		// ImageNewの後ろに置いて、表示されているようにする

		var script = effectObject.GetComponent<EffectOpenPawn>();
		// The name is written only after the open animation completes, and the caller's callback
		// runs after that.
		script.PlayOpenAnimation(iconObj, charaObj, () => {
			if (gotCharaSeDictionary.ContainsKey(index)) {
				gotChara.FindDeep("TextCharaName").GetComponent<Text>().text = gotCharaNameDictionary[index];
			}
			if (callback != null) {
				callback();
			}
		});
	}

	public void AlreadyOpenChara(int index)
	{
		// index is a count, not a slot number: AlreadyOpenChara(3) reveals slots 0, 1 and 2, and
		// each of those slots must have been filled by InitPawnList.
		for (int i = 0; i < index; i++) {
			GameObject gotChara = gotCharaList[i];
			gotChara.FindDeep("TextCharaName").GetComponent<Text>().text = gotCharaNameDictionary[(ResultGachaIndex)i];
			gotChara.FindDeep("CharaIcon").SetActive(true);
			gotChara.FindDeep("ImageIcon").SetActive(false);
		}
	}

	public GameObject GetObjectFromIndex(ResultGachaIndex index)
	{
		// Returns the slot object by position, whether or not a result was assigned to it.
		return gotCharaList[(int)index];
	}
}
