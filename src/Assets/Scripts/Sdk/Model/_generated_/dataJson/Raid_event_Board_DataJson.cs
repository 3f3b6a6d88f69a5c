namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Raid_event_Board_DataJson
    {
		/// <summary>
		/// 赤コマの出現確率
		/// </summary>
		public int? red { get; set; }
		/// <summary>
		/// 青コマの出現確率
		/// </summary>
		public int? blue { get; set; }
		/// <summary>
		/// 緑コマの出現確率
		/// </summary>
		public int? green { get; set; }
		/// <summary>
		/// 黄コマの出現確率
		/// </summary>
		public int? yellow { get; set; }
		/// <summary>
		/// 紫コマの出現確率
		/// </summary>
		public int? purple { get; set; }
		/// <summary>
		/// ピンクコマの出現確率
		/// </summary>
		public int? pink { get; set; }
	}
}
