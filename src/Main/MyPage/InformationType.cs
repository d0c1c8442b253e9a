namespace Game.Main.MyPage
{
    /// <summary>
    /// お知らせのタイプ
    /// </summary>
    public enum InformationType
    {
        /// <summary>
        /// ニュース
        /// </summary>
        news = 1,

        /// <summary>
        /// イベント
        /// </summary>
        events = 2,
    }
}
