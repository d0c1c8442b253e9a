namespace Game.Common.Scene
{
    /// <summary>
    /// Startup is 0 and the default; members are implicit, so Loading is 4.
    /// </summary>
    public enum SceneEnum
    {
        /// <summary>
        /// スタートアップ
        /// </summary>
        Startup,

        /// <summary>
        /// 初回起動シーン
        /// </summary>
        StartSplash,

       /// <summary>
       /// マイページシーン
       /// </summary>
       Main,

       /// <summary>
       /// シナリオ
       /// </summary>
       Scenario,

       /// <summary>
       /// ローディング
       /// </summary>
       Loading,
    }
}
