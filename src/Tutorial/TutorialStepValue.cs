namespace Game.Tutorial
{
    /// <summary>
    /// Each value is a distinct power of two, so several fit in one int; gacha with scenario gives
    /// 3.
    /// </summary>
    public enum TutorialStepValue
    {
        /// <summary>
        /// ガチャ
        /// 1
        /// </summary>
        gacha = 1,
        /// <summary>
        /// シナリオ
        /// 2
        /// </summary>
        scenario = 2,
        /// <summary>
        /// チケット追加
        /// 4
        /// </summary>
        addTicket = 4,
        /// <summary>
        /// チーム追加
        /// 8
        /// </summary>
        addGroup = 8,
        /// <summary>
        /// シークレットシナリオ1周目
        /// 16
        /// </summary>
        secretFirst = 16,
        /// <summary>
        /// シークレットシナリオ2周目
        /// 32
        /// </summary>
        secretSecond = 32,
        /// <summary>
        /// 保存ボタン非表示
        /// 64
        /// </summary>
        none = 64,
    }
}
