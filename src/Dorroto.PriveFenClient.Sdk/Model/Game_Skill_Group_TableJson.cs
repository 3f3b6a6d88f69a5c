namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// スキルグループテーブル
    /// </summary>
    public class Game_Skill_Group_TableJson {
        /// <summary>
        /// Unlike the other skill tables, data here is a raw string rather than a typed object. Any
        /// structure inside it is left to whoever reads it.
        /// </summary>
        public Game_Skill_Group_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// 名前
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// カテゴリー
        /// </summary>
        public string category { get; set; }

        /// <summary>
        /// data
        /// </summary>
        public string data { get; set; }

        /// <summary>
        /// 登録日時
        /// </summary>
        public long? created_at { get; set; }

        /// <summary>
        /// 更新日時
        /// </summary>
        public long? updated_at { get; set; }
}
}
