using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// クエストマスターデータの定義
    /// </summary>
    public class Quest_DataJson
    {
		/// <summary>
		/// 初回クリア時に付与されるギフト（quest_bonusのID）
		/// </summary>
		public int? first_clear_bonus_id { get; set; }
		/// <summary>
		/// 限定ボーナスがある場合、プレイ後付与されるギフト（quest_bonusのID）
		/// </summary>
		public int? limit_bonus_id { get; set; }
		public List<Quest_Release_condition_DataJson> release_condition { get; set; }
		/// <summary>
		/// クエスト名
		/// </summary>
		public string name { get; set; }
		/// <summary>
		/// ボーナスのクエストか。通常クエストの場合は"normal"とすることを推奨
		/// </summary>
		public string bonus_quest_type { get; set; }
		public Quest_Board_DataJson board { get; set; }
		/// <summary>
		/// 難易度
		/// </summary>
		public Quest_Difficulty_DataJson difficulty { get; set; }
		public Quest_Image_DataJson image { get; set; }
		public Quest_Audio_DataJson audio { get; set; }
	}
}
