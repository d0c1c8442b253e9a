namespace Game.Common.MasterEntities
{

	/// <summary>
	/// シナリオチャプター
	/// </summary>
	public enum Enum_Chapter
	{
		/// <summary>
		/// シナリオチャプターID
		/// </summary>
		id = 0,

		/// <summary>
		/// キャラクターグループID
		/// </summary>
		m_character_group_id = 1,

		/// <summary>
		/// シナリオチャプターグループID
		/// </summary>
		m_chapter_group_id = 2,

		/// <summary>
		/// チャプターの順番
		/// </summary>
		chapter_index = 3,

		/// <summary>
		/// タイトル
		/// </summary>
		title = 4,

		/// <summary>
		/// 説明文
		/// </summary>
		description = 5,

        /// <summary>
        /// 画像リソース名
        /// </summary>
        image_resource_name = 6,
		
		/// <summary>
        /// チェックポイントID
        /// </summary>
        m_check_point_id =7,
        /// <summary>
        /// is_last_chapter follows m_check_point_id at 8; all values are written out, so member
        /// order changes no number.
        /// </summary>
        is_last_chapter = 8,
	}
}
