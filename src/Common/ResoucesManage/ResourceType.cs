namespace Game.Common.ResoucesManage
{
    /// <summary>
    /// リソースタイプ
    /// </summary>
    public enum ResourceType
    {
        /// <summary>
        /// contents is 0, the sole member and the default.
        /// </summary>
        contents,                 // 汎用
    }
}
