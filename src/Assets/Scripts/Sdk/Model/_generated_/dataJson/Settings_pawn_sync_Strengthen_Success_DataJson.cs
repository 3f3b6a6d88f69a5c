namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 成功率
    /// </summary>
    public class Settings_pawn_sync_Strengthen_Success_DataJson
    {
		/// <summary>
		/// 成功率（ノーマル）
		/// </summary>
		public int? normal { get; set; }
		/// <summary>
		/// 成功率（グレート）
		/// </summary>
		public int? great { get; set; }
		/// <summary>
		/// 成功率（スーパー）
		/// </summary>
		public int? super { get; set; }
		public Settings_pawn_sync_Strengthen_Success_Conditions_DataJson conditions { get; set; }
	}
}
