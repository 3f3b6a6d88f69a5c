namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Raid_event_Image_DataJson
    {
		/// <summary>
		/// 降臨イベントの画像（トップ画面）
		/// </summary>
		public string top { get; set; }
		/// <summary>
		/// 降臨イベントの画像（バトル画面）
		/// </summary>
		public string battle { get; set; }
	}
}
