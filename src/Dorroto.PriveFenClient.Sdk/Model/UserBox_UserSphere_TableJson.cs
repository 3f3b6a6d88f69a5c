using System;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// ユーザースフィアテーブル
    /// </summary>
    public class UserBox_UserSphere_TableJson {
        /// <summary>
        /// sphere_id and the nested sphere master row are separate fields. sphere may be null while
        /// sphere_id is set, and nothing keeps sphere.id equal to sphere_id. data values are
        /// System.Object and need casting.
        /// </summary>
        public UserBox_UserSphere_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// ユーザーID
        /// </summary>
        public int? user_id { get; set; }

        /// <summary>
        /// スフィアのマスターID
        /// </summary>
        public int? sphere_id { get; set; }

        /// <summary>
        /// is_active
        /// </summary>
        public bool? is_active { get; set; }

        /// <summary>
        /// is_locked
        /// </summary>
        public bool? is_locked { get; set; }

        /// <summary>
        /// is_equipped
        /// </summary>
        public bool? is_equipped { get; set; }

        /// <summary>
        /// userdata
        /// </summary>
        public Dictionary<string, System.Object> data { get; set; }

        /// <summary>
        /// created_at
        /// </summary>
        public long? created_at { get; set; }

        /// <summary>
        /// updated_at
        /// </summary>
        public long? updated_at { get; set; }

        /// <summary>
        /// スフィアマスターデータ
        /// </summary>
        public Game_Sphere_TableJson sphere { get; set; }
}
}
