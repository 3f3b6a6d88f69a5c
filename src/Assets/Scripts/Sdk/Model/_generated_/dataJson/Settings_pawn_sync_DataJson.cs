namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 設定データ pawn sync
    /// </summary>
    public class Settings_pawn_sync_DataJson
    {
		/// <summary>
		/// 強化
		/// </summary>
		public Settings_pawn_sync_Strengthen_DataJson strengthen { get; set; }
	}
}
