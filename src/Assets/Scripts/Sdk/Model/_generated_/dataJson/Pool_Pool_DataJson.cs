using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// サブ
    /// </summary>
    public class Pool_Pool_DataJson
    {
		/// <summary>
		/// pawnのデータID
		/// </summary>
		public int? pawn_id { get; set; }
		/// <summary>
		/// コスト
		/// </summary>
		public int? cost { get; set; }
		/// <summary>
		/// 表示枠のサイズ
		/// </summary>
		public int? size { get; set; }
		/// <summary>
		/// 1メダルあたりの抽選数
		/// </summary>
		public int? num { get; set; }
		/// <summary>
		/// 重み（出やすさ）
		/// </summary>
		public int? rate { get; set; }
		/// <summary>
		/// 残存（売却）コイン数
		/// </summary>
		public int? gold { get; set; }
		/// <summary>
		/// 残存（売却）経験値
		/// </summary>
		public int? experience { get; set; }
		/// <summary>
		/// 天井の強制出現になる場合true
		/// </summary>
		public bool? is_force_lottery { get; set; }
		/// <summary>
		/// 属性（red、blue、green、yellow、purple）
		/// </summary>
		public string element { get; set; }
		/// <summary>
		/// 種族（spirit、divine_beast、magical_beast、dragon）
		/// </summary>
		public string race { get; set; }
		/// <summary>
		/// HP（体力）
		/// </summary>
		public int? vitality { get; set; }
		/// <summary>
		/// 攻撃力
		/// </summary>
		public int? attack { get; set; }
		/// <summary>
		/// 防御力
		/// </summary>
		public int? defence { get; set; }
		/// <summary>
		/// 持っているスキル
		/// </summary>
		public List<Pool_Pool_Skill_DataJson> skill { get; set; }
		/// <summary>
		/// ステータス
		/// </summary>
		public Pool_Pool_Status_DataJson status { get; set; }
		/// <summary>
		/// デバフ耐性
		/// </summary>
		public Pool_Pool_Debuff_defence_DataJson debuff_defence { get; set; }
		/// <summary>
		/// 残存（売却）アイテム
		/// </summary>
		public List<Pool_Pool_Bonus_DataJson> bonus { get; set; }
	}
}
