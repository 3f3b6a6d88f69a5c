/*
 * Pairs the icon and portrait holders that Game_SphereGroup_TableJson exposes as image, each
 * wrapping one URL string.
 */
namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// スフィアグループ画像テーブルのモデル
    /// </summary>
    public class Game_SphereGroup_Image_TableJson {
        /// <summary>
        /// Leaves icon and main null, so reading a URL needs a null check at each level.
        /// </summary>
        public Game_SphereGroup_Image_TableJson() {
        }

        /// <summary>
        /// アイコン画像
        /// </summary>
        public Game_SphereGroup_Image_Icon_TableJson icon { get; set; }

        /// <summary>
        /// 画像(ポートレイト)
        /// </summary>
        public Game_SphereGroup_Image_Main_TableJson main { get; set; }
}
}
