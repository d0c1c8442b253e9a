namespace Game.Common.GlobalData
{
    /// <summary>
    /// アルバムのタイプ
    /// </summary>
    public enum AlbumType
    {
        /// <summary>
        /// 主線
        /// </summary>
        trunk = 1,

        /// <summary>
        /// イベント
        /// </summary>                           
        events,

        /// <summary>
        /// エンディング
        /// </summary>								
        ending,
    }
}
