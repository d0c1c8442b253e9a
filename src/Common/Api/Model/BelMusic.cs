using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// 音楽ビジネステーブル
    /// </summary>
    public class BELMusic
    {
        /// <summary>
        /// 音楽 ユニークID
        /// </summary>
        public int id;
		/// <summary>
		/// キャラクターグループ
		/// </summary>
		public BELCharacterGroup characterGroup;
        /// <summary>
        /// 絵画アセットリソース名
        /// </summary>
        public string image_resource_name;
        /// <summary>
        /// 音楽アセットリソース名
        /// </summary>
        public string music_resource_name;

    }
}
