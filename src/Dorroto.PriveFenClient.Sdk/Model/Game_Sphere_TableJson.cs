namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// スフィアテーブルのモデル
    /// </summary>
    public class Game_Sphere_TableJson {
        /// <summary>
        /// Every property starts null. group_id and the nested group are separate fields.
        /// </summary>
        public Game_Sphere_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// スフィアグループのID
        /// </summary>
        public int? group_id { get; set; }

        /// <summary>
        /// 有効かどうか
        /// </summary>
        public bool? is_active { get; set; }

        /// <summary>
        /// テスト
        /// </summary>
        public bool? is_test { get; set; }

        /// <summary>
        /// スフィアの詳細データ
        /// </summary>
        public Sphere_DataJson data { get; set; }

        /// <summary>
        /// 作成日時
        /// </summary>
        public long? created_at { get; set; }

        /// <summary>
        /// 更新日時
        /// </summary>
        public long? updated_at { get; set; }

        /// <summary>
        /// Nothing here keeps group.id equal to group_id, and group may be null even when group_id
        /// is set.
        /// </summary>
        public Game_SphereGroup_TableJson group { get; set; }
}
}
