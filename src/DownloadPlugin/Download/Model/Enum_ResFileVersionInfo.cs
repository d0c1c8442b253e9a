namespace Game.DownloadPlugin.Download.Model
{
    /// <summary>
    /// リソースファイルのバージョン情報を格納する順番
    /// </summary>
    public enum Enum_ResFileVersionInfo
    {
        /// <summary>
        /// ファイル名
        /// </summary>
        FileName = 0,

        /// <summary>
        /// サイズ
        /// </summary>
        Size = 1,

        /// <summary>
        /// バージョン
        /// </summary>
        Version = 2,

        /// <summary>
        /// 起動時にダウンロードしておくか
        /// </summary>
        InitLoad = 3,

        /// <summary>
        /// AssetBundleファイル区分
        /// </summary>
        IsAssetBundle = 4,

        /// <summary>
        /// チュートリアルで必要になるかどうか
        /// </summary>
        IsTutorial = 5,

        /// <summary>
        /// ハッシュ値
        /// </summary>
        HashCode = 6,

    }
}
