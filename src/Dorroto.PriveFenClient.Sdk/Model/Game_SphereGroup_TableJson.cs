namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// スフィアグループテーブルのモデル
    /// </summary>
    public class Game_SphereGroup_TableJson {
        /// <summary>
        /// image stays null unless set. Reading image.icon.url therefore needs a null check at each
        /// of its three levels. data is typed Sphere_group_DataJson.
        /// </summary>
        public Game_SphereGroup_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// スフィアグループの名前
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 有効かどうか
        /// </summary>
        public bool? is_active { get; set; }

        /// <summary>
        /// テストデータかどうか
        /// </summary>
        public bool? is_test { get; set; }

        /// <summary>
        /// 詳細データ
        /// </summary>
        public Sphere_group_DataJson data { get; set; }

        /// <summary>
        /// 登録日時
        /// </summary>
        public long? created_at { get; set; }

        /// <summary>
        /// 更新日時
        /// </summary>
        public long? updated_at { get; set; }

        /// <summary>
        /// スフィアグループの画像
        /// </summary>
        public Game_SphereGroup_Image_TableJson image { get; set; }
}
}
