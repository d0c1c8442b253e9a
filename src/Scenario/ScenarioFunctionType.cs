namespace Game.Scenario
{
    /// <summary>
    /// シナリオ処理タイプ
    /// </summary>
    public enum ScenarioFunctionType : int
    {
        /// <summary>
        /// チュートリアル
        /// </summary>
        tutorial = 0,
        /// <summary>
        /// 通常
        /// </summary>
        normal,
        /// <summary>
        /// ボーナス
        /// </summary>
        bonus,
        /// <summary>
        /// エンディング
        /// </summary>
        ending,
        /// <summary>
        /// ガチャ
        /// </summary>
        gacha,
        /// <summary>
        /// シークレット
        /// </summary>
        secret,
        /// <summary>
        /// ギャラリー
        /// </summary>
        album,
        /// <summary>
        /// イベント
        /// </summary>
        events,
    }
   
}
