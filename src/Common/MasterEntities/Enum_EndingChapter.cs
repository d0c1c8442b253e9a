namespace Game.Common.MasterEntities
{
    /// <summary>
    /// Values 0 to 3 are explicit and run without gaps from id.
    /// </summary>
    public enum Enum_EndingChapter
    {
        id = 0,

        /// <summary>
        /// エンディングID
        /// </summary>
        m_ending_id = 1,

        /// <summary>
        /// シナリオID
        /// </summary>
        m_scenario_id = 2,

        /// <summary>
        /// 順番
        /// </summary>
        index = 3,
    }
}
