namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 強化
    /// </summary>
    public class Settings_pawn_sync_Strengthen_DataJson
    {
		/// <summary>
		/// 成功率
		/// </summary>
		public Settings_pawn_sync_Strengthen_Success_DataJson success { get; set; }
	}
}
