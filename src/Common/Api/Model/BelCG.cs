using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// CGビジネステーブル
    /// </summary>
    public class BELCG
    {
        /// <summary>
        /// CG ユニークID
        /// </summary>
        public int id;
        /// <summary>
        /// キャラクター
        /// </summary>
        public BELCharacter character;
        /// <summary>
        /// タイトル
        /// </summary>
        public string title;
        /// <summary>
        /// CG絵画種別
        ///1 = 通常画像
        ///2 = 動画
        ///3 = GIF画像
        ///4 = 動画(用途不明)
        ///5 = Movie
        /// </summary>
        public int type;
        /// <summary>
        /// 画像アセットリソース名
        /// </summary>
        public string image_resource_name;
        /// <summary>
        /// ボイスアセットリソース名
        /// </summary>
        public string voice_resource_name;
    }
}
