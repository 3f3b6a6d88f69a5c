namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// スキルテーブル
    /// </summary>
    public class Game_Skill_TableJson {
        /// <summary>
        /// group_id and condition_id sit beside the nested group and condition objects. Nothing
        /// here keeps group.id or condition.id equal to them, and either object may be null while
        /// its ID is set.
        /// </summary>
        public Game_Skill_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// スキル名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// スキルグループのID
        /// </summary>
        public int? group_id { get; set; }

        /// <summary>
        /// スキルの発動条件のID
        /// </summary>
        public int? condition_id { get; set; }

        /// <summary>
        /// スキル説明文
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// スキルの計算式等の詳細情報
        /// </summary>
        public Skill_DataJson data { get; set; }

        /// <summary>
        /// 登録日時
        /// </summary>
        public long? created_at { get; set; }

        /// <summary>
        /// 更新日時
        /// </summary>
        public long? updated_at { get; set; }

        /// <summary>
        /// スキルグループ
        /// </summary>
        public Game_Skill_Group_TableJson group { get; set; }

        /// <summary>
        /// スキル発動条件
        /// </summary>
        public Game_Skill_Condition_TableJson condition { get; set; }
}
}
