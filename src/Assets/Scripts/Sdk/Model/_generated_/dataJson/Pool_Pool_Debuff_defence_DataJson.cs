namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// デバフ耐性
    /// </summary>
    public class Pool_Pool_Debuff_defence_DataJson
    {
		/// <summary>
		/// 毒
		/// </summary>
		public int? poison { get; set; }
		/// <summary>
		/// 封印
		/// </summary>
		public int? sealing { get; set; }
		/// <summary>
		/// 負傷
		/// </summary>
		public int? injury { get; set; }
		/// <summary>
		/// 病気
		/// </summary>
		public int? disease { get; set; }
		/// <summary>
		/// 麻痺
		/// </summary>
		public int? paralysis { get; set; }
		/// <summary>
		/// 攻撃力弱体
		/// </summary>
		public int? attack_down { get; set; }
		/// <summary>
		/// 防御力弱体
		/// </summary>
		public int? defence_down { get; set; }
	}
}
