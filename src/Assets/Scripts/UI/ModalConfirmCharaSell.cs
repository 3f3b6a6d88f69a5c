/*
 * Confirms parting with the charas in DataManager.SelectMaterialCharaList. Show opens the prefab
 * under a fixed title and has UpdateContent fill the body, icons and total gold from that shared
 * list. The open transition then starts one frame later.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class ModalConfirmCharaSell : ModalBase
{
	[SerializeField] private List<CharaIcon> charas;    // キャラアイコン
	[SerializeField] private Text goldText;             // ゴールド


	public static ModalConfirmCharaSell Show(ModalBaseOptions options = null)
	{
		ModalBase base_modal_view = Show("ModalConfirmCharaSell", 
			"お別れ", null, options);

		var modal_view = (ModalConfirmCharaSell)base_modal_view;
		modal_view.UpdateContent(options);
	
		CoroutineCommon.CallWaitForOneFrame(() =>
		{
			modal_view.OpenTransition();
		});

		return modal_view;
	}

	public void UpdateContent(ModalBaseOptions options = null)
	{
        // ★3以上が含まれるか
        if (DataManager.SelectMaterialCharaList.Any(c => c.Rarity >= 3))
        {
            // With any chara of rarity 3 or above, a yellow warning line comes first; the else
            // branch puts a plain newline in its place.
            bodyText.text = TextUtil.TextYellow("★3以上のキャラ") + "が含まれています。\n"
                + "選択したキャラとお別れしてもよろしいですか？";
        }else{
            bodyText.text = "\n" + "選択したキャラとお別れしてもよろしいですか？";
        }

		// 売却キャラ
		int count = 0;
		// Charas fill icons from index 0 in list order, and each icon is marked with whether that
		// chara's pawn is in a party; count ends at the number of icons filled.
		foreach (var chara in DataManager.SelectMaterialCharaList) {
            var icon_info = new CharaIconInfo();
            icon_info.party = DataManager.CheckPartyMemberWithPawn(chara.UserPawn.id);
            charas[count].SetInfo(chara, icon_info);
			count++;
		}

		// Icons past count are hidden; for example, 2 charas with 5 icons hides slots 2 to 4.
		for (var i = count ; i < charas.Count; ++i) {
			charas[i].gameObject.SetActive(false);
		}

		// 売却ゴールド
		goldText.text = TextUtil.TextYellow(DataManager.SelectMaterialCharaList.Sum(c => c.Price));
	}
}
