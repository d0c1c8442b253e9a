namespace Game.Common.MasterEntities
{

	/// <summary>
	/// シナリオチャプターグループ
	/// </summary>
	public enum Enum_ChapterGroup
	{
		/// <summary>
		/// シナリオチャプターグループID
		/// </summary>
		id = 0,

		/// <summary>
		/// キャラクターグループID
		/// </summary>
		m_character_group_id = 1,

		/// <summary>
		/// チャプターグループの順番
		/// </summary>
		chapter_group_index = 2,

		/// <summary>
		/// タイトル
		/// </summary>
		title = 3,

		/// <summary>
		/// 説明文
		/// </summary>
		description = 4,

        /// <summary>
        /// is_last_chapter_group takes 5, the next index after description; values 0 to 5 are
        /// explicit.
        /// </summary>
        is_last_chapter_group = 5,
	}
}
