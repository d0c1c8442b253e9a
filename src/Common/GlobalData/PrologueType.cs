namespace Game.Common.GlobalData
{
    /// <summary>
    /// プロローグシナリオタイプ
    /// </summary>
    public enum PrologueType
    {
        /// <summary>
        /// 登録シナリオ1
        /// </summary>
        RegisterStep1,
        /// <summary>
        /// 登録シナリオ2
        /// </summary>
        RegisterStep2,
        /// <summary>
        /// 登録シナリオ3
        /// </summary>
        RegisterStep3,
        /// <summary>
        /// グループシナリオ
        /// </summary>
        GroupPrologue,
    }
}
