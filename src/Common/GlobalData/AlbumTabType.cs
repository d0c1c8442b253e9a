namespace Game.Common.GlobalData
{
    /// <summary>
    /// アルバムタブのタイプ
    /// </summary>
    public enum AlbumTabType
    {
        /// <summary>
        /// CG
        /// </summary>
        cg = 1,

        /// <summary>
        /// シナリオ
        /// </summary>
        scenario = 2,

        /// <summary>
        /// 音楽
        /// </summary>
        music = 3,
    }
}
