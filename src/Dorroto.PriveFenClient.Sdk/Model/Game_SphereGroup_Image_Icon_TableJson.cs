/*
 * Holds the icon image URL that Game_SphereGroup_Image_TableJson exposes as icon.
 */
namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// スフィアグループ画像テーブルのモデル
    /// </summary>
    public class Game_SphereGroup_Image_Icon_TableJson {
        /// <summary>
        /// Assigns nothing, so url starts out null.
        /// </summary>
        public Game_SphereGroup_Image_Icon_TableJson() {
        }

        /// <summary>
        /// アイコン画像
        /// </summary>
        public string url { get; set; }
}
}
