namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// スキル発動条件
    /// </summary>
    public class Game_Skill_Condition_TableJson {
        /// <summary>
        /// Every property starts null. data is typed Skill_condition_DataJson, and created_at and
        /// updated_at are long? values with no unit fixed here.
        /// </summary>
        public Game_Skill_Condition_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// 発動条件名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 発動条件のデータ
        /// </summary>
        public Skill_condition_DataJson data { get; set; }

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
