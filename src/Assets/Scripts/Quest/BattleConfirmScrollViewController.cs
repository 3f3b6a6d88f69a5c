/*
 * Builds one page per entry in DataManager.PartyInfoList, numbering the parties from 1 and giving
 * every page the same helper. It then opens on the page for DefaultPartyNo. Start triggers this
 * load.
 */
using UnityEngine;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Model;

public class BattleConfirmScrollViewController : PagingScrollViewController<BattleConfirmItemData>{
    public void LoadData(){
        // クリア
        pageData.Clear();

        int partyNo = 1;
        foreach(PartyInfo partyInfo in DataManager.PartyInfoList){
            BattleConfirmItemData itemData = new BattleConfirmItemData();
            itemData.partyNo = partyNo;
            itemData.charaList = partyInfo.CharaList;
            itemData.leaderSkill = partyInfo.LeaderSkill;
            // The helper's skill text is shown only when the helper user's id is in the friends
            // list. Otherwise a fixed notice says the skill will not trigger.
            if(DataManager.UserFindHelperResponse.result.friends.Any(c => c.id == DataManager.Helper_User.id)){
                itemData.helperSkill = DataManager.Helper_Pawn.LeaderSkillDescription;
            } else {
                itemData.helperSkill = "フレンドではないためスキルは発動しません。";
            }
            itemData.helperChara = DataManager.Helper_Pawn;
            pageData.Add(itemData);

            partyNo++;
        }
        // DefaultPartyNo is one-based, so party 1 opens page 0.
        SetUpContents(DataManager.DefaultPartyNo - 1);
    }

    protected override void Start(){
        base.Start();
        LoadData();
    }
}
