namespace Game.Common.Enums
{
    /// <summary>
    /// /年齢層区分
    /// </summary>
    public enum AgeRange
    {
        /// <summary>
        /// 未成年
        /// </summary>
        Nonage = 1,
        /// <summary>
        /// 青年
        /// </summary>
        Young,
        /// <summary>
        /// 成年
        /// </summary>
        Older,
    }
}
