using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// チャプターグループビジネステーブル
    /// </summary>
    public class BELChapterGroup
    {
        /// <summary>
        /// チャプターグループ ユニークID
        /// </summary>
        public int id;
        /// <summary>
        /// キャラクターグループ
        /// </summary>
        public BELCharacterGroup characterGroup;
        /// <summary>
        /// チャプタースライド番号
        /// </summary>
        public int chapter_group_index;
        /// <summary>
        /// タイトル
        /// </summary>
        public string title;
        /// <summary>
        /// 説明
        /// </summary>
        public string description;
		/// <summary>
		/// 最終チャプターかどうか
		/// </summary>
		public bool is_last_chapter_group;

    }
}
