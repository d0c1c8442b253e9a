namespace Game.Scenario
{
    /// <summary>
    /// None is 0 and the rest are implicit, so MyPage is 1 and CharacterSelect 8; inserting a
    /// member shifts later values.
    /// </summary>
    public enum ScenarioEntrance
    {
        None = 0,
        /// <summary>
        /// マイページ
        /// </summary>
        MyPage,

        /// <summary>
        ///　ガチャ登場
        /// </summary>
        GachaGet,

        /// <summary>
        ///　アルバム
        /// </summary>
        Album,

        /// <summary>
        /// ボーナス
        /// </summary>
        Bonus,

        /// <summary>
        /// チケット確認シナリオ
        /// </summary>
        TicketCheck,

        /// <summary>
        /// シークレット
        /// </summary>
        SECRETSCENARIO,

        /// <summary>
        /// 名前入力後
        /// </summary>
        NameEntry,

        /// <summary>
        /// チーム選択後
        /// </summary>
        CharacterSelect,
    }
}
