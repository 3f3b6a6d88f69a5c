/*
 * Reply to the battle-reward call, listing reward tiers in three groups: by contribution, by
 * attack damage and by ranking. Each group is a list of its own tier class.
 */
using System;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMultiplayBattleRewardResponse : ResponseBody
	{
		// result
		[JsonName("result")]
		public DorrotoGiftMultiplayBattleRewardResultData result;
	}

	public class DorrotoGiftMultiplayBattleRewardResultData
	{
		//各貢献度ごとの報酬
		public List<BattleReward_Contributions> contributions{ get; set; }

		//各攻撃ダメージごとの報酬

		public List<BattleReward_Attack> attack{ get; set; }

		//各ランキングごとの報酬
		public List<BattleReward_Ranking> ranking { get; set; }

	}

	//貢献度
	public class BattleReward_Contributions
	{
		/// <summary>
		/// Tier entry with a name, a level, a minimum-to-maximum range and an is_take flag, all
		/// nullable; BattleReward_Attack and BattleReward_Ranking repeat exactly this shape.
		/// </summary>
		public Boolean? is_take { get; set; }

		public String name { get; set; }

		public int? level { get; set; }

		public int? maximum { get; set; }

		public int? minimum { get; set; }
	}

	//攻撃ダメージ
	public class BattleReward_Attack
	{
		public Boolean? is_take { get; set; }

		public String name { get; set; }

		public int? level { get; set; }

		public int? maximum { get; set; }

		public int? minimum { get; set; }
	}

	//ランキング
	public class BattleReward_Ranking
	{
		public Boolean? is_take { get; set; }

		public String name { get; set; }

		public int? level { get; set; }

		public int? maximum { get; set; }

		public int? minimum { get; set; }
	}
}
