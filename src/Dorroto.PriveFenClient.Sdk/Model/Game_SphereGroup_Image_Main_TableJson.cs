/*
 * Holds the portrait image URL that Game_SphereGroup_Image_TableJson exposes as main.
 */
namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// スフィアグループ画像テーブルのモデル
    /// </summary>
    public class Game_SphereGroup_Image_Main_TableJson {
        /// <summary>
        /// Assigns nothing, so url starts out null.
        /// </summary>
        public Game_SphereGroup_Image_Main_TableJson() {
        }

        /// <summary>
        /// 画像(ポートレイト)
        /// </summary>
        public string url { get; set; }
}
}
