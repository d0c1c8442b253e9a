namespace Game.Tutorial
{
    /// <summary>
    /// Values are explicit, 0 to 2; Scenario is the default.
    /// </summary>
    public enum TutorialStep
    {
        /// <summary>
        /// シナリオ
        /// </summary>
        Scenario = 0,
        /// <summary>
        /// ジャケットエディット
        /// </summary>
        JacketEdit = 1,
        /// <summary>
        /// ライブ
        /// </summary>
        Live = 2,
    }
}
