namespace Game.Common.GlobalData
{
    /// <summary>
    /// Default is zero, so an unset value reads as no sort specified.
    /// </summary>
    public enum SortType
    {
        /// <summary>
        /// 指定なし
        /// </summary>
        Default = 0,
        /// <summary>
        /// 作成日時
        /// </summary>
        CreateTime,
        /// <summary>
        /// ポイント
        /// </summary>
        Point,

		/// <summary>
		/// 順番
		/// </summary>
		OrderNum,
    }
}
