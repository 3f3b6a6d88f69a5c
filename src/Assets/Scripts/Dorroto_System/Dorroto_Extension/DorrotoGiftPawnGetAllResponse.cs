/*
 * Wraps the pawn getAll response and derives views from result.list: a rarity filter, icon, main
 * and skill URL lists in list order, and lookup of a pawn or its name by id. Each helper reads
 * result.list unchecked, so result and its list must be set.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
using System.Collections.Generic;
using System.Linq;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// 'dorroto.gift.pawn.getAll'のレスポンス
	/// </summary>
	public class DorrotoGiftPawnGetAllResponse : ResponseBody
	{

		[JsonName("result")]
		public DorrotoGiftPawnGetAllResultData result;

        //戦士リスト
        public List<Game_Pawn_TableJson> PawnList
        {
            get
            {
                return result.list;
            }
        }

        //レア度ごとのリスト
        public List<Game_Pawn_TableJson> PawnListWithRarity(int rarity)
        {
            // Builds a new list each call; with rarity 3 only entries whose data.rarity is 3
            // remain, and no match gives an empty list.
            return result.list.Where(c => c.data.rarity == rarity).ToList();
        }

        //アイコン取得
		public List<string> IconImageUrlList
		{
			get
			{
				return result.list.Select(c => c.image.icon.url).ToList();
			}
		}

		//メイン画像取得
		public List<string> MainImageUrlList
		{
			get
			{
                return result.list.Select(c => c.image.main.url).ToList();
			}
		}

        //スキル画像取得
        public List<string> SkillImageUrlList
        {
            get
            {
                return result.list.Select(c => c.image.skill.url).ToList();
            }
        }

        //IDから戦士データ取得
        public Game_Pawn_TableJson PawnData(int? id)
        {
            // First throws InvalidOperationException when no entry has the id, so pass only ids
            // present in the list; PawnName below behaves the same.
            return result.list.Where(c => c.id == id).First();
        }

        public string PawnName(int? id)
        {
            return result.list.Where(c => c.id == id).First().data.name;
        }

    }

	/// <summary>
	/// 'dorroto.gift.pawn.getAll'のレスポンスのresult部
	/// </summary>
	public class DorrotoGiftPawnGetAllResultData
	{
		public List<Game_Pawn_TableJson> list { get; set; }

        public string MasterVer { get; set; }
    }

}
