using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// チャプタービジネステーブル
    /// </summary>
    public class BELChapter
    {
        /// <summary>
        /// チャプター ユニークID
        /// </summary>
        public int id;
        /// <summary>
        /// キャラクターグループ
        /// </summary>
        public BELCharacterGroup characterGroup;
        /// <summary>
        /// チャプターグループ
        /// </summary>
        public BELChapterGroup chapterGroup;
        /// <summary>
        /// チャプター話数
        /// </summary>
        public int chapter_index;
        /// <summary>
        /// タイトル
        /// </summary>
        public string title;
        /// <summary>
        /// 説明
        /// </summary>
        public string description;
        /// <summary>
        /// イメージリソース名
        /// </summary>
        public string image_resource_name;
		/// <summary>
		/// 最終チャプターかどうか
		/// </summary>
		public bool is_last_chapter;
	}

}
