/*
 * Nullable start and end times held as the conditions of the strengthen success rates.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Settings_pawn_sync_Strengthen_Success_Conditions_DataJson
    {
        /// <summary>
        /// 開始日時
        /// </summary>
        public long? start_at { get; set; }

        /// <summary>
        /// 終了日時
        /// </summary>
        public long? end_at { get; set; }
	}
}
