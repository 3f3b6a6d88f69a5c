/*
 * Fills one page of the party scroll view. It shows the party number and leader skill, up to five
 * member icons with the unused slots hidden, and the helper's icon and skill text. Favorite,
 * rarity and new markers are turned off for every icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;

public class BattleConfirmItemData : ItemDataBase{
    public int partyNo;
    public string leaderSkill;
    public string helperSkill;
    public List<CharaInfo> charaList;
    public CharaInfo helperChara;
}

public class BattleConfirmScrollViewCell : PagingScrollViewCell<BattleConfirmItemData>{
    [SerializeField] Text partyNumText;
    [SerializeField] List<CharaIcon> userCharaIconList;
    /// <summary>
    /// userCharaIconList needs at least this many entries, or the hiding loop indexes past its end.
    /// </summary>
    static readonly int MAX_USER_ICON = 5;
    [SerializeField] CharaIcon helperCharaIcon;
    [SerializeField] Text leaderSkillText;
    [SerializeField] Text helperSkillText;

    public override void UpdateContent (BattleConfirmItemData itemData) {
        // A null item leaves the cell showing its previous content.
        if(itemData != null){
            partyNumText.text = TextUtil.TextYellow("パーティ" + itemData.partyNo);
            leaderSkillText.text = itemData.leaderSkill;
            int index = 0;
            // プレイヤー側の表示
            CharaIconInfo iconInfo = new CharaIconInfo{
                useFavorite = false,
                useRarity = false,
                useNew = false
            };
            // Fills icons in list order and stops at five. For example, three characters fill
            // slots 0 to 2 and the loop below hides slots 3 and 4.
            foreach(CharaInfo charaInfo in itemData.charaList){
                // スロット数が5枚だったら抜ける（数がずれたときに落ちないように）
                if(index >= MAX_USER_ICON){
                    break;
                }
                userCharaIconList[index].SetInfo(charaInfo, iconInfo);
                index++;
            }
            for(int i = index; i < MAX_USER_ICON; i++){
                userCharaIconList[i].gameObject.SetActive(false);
            }

            // ヘルパーの表示
            helperSkillText.text = itemData.helperSkill;
            helperCharaIcon.SetInfo(itemData.helperChara, iconInfo);
        }
    }
}
