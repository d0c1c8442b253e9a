namespace Game.Scenario
{

    /// <summary>
    /// NONE is 0, so a default value means no result; RESULT is 1 and CHECKPOINT 4.
    /// </summary>
    public enum ScenarioResultType : int
    {
        NONE = 0,
        /// <summary>
        /// リザルト
        /// </summary>
        RESULT,

        /// <summary>
        /// 続きから
        /// </summary>
        CONTINUE,

        /// <summary>
        /// 選択肢
        /// </summary>
        CHOICE,
        
        /// <summary>
        /// チェックポイント
        /// </summary>
        CHECKPOINT,
    }
}
