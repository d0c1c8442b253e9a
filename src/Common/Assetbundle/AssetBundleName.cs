namespace Game.Common.Assetbundle
{
    /// <summary>
    /// アセットバンドル名
    /// </summary>
    public enum AssetBundleName
    {
        /// <summary>
        /// カラダ
        /// </summary>
        body,

        /// <summary>
        /// 顔
        /// </summary>
        face,

        /// <summary>
        /// 装飾
        /// </summary>
        make,

        /// <summary>
        /// 背景
        /// </summary>
        background,

        /// <summary>
        /// エフェクト
        /// </summary>
        effect,

        /// <summary>
        /// ロゴ
        /// </summary>
        logo,

        /// <summary>
        /// SE
        /// </summary>
        sound,

        /// <summary>
        /// アルバム
        /// </summary>
        album,

        /// <summary>
        /// ニュースとイベント
        /// </summary>
        newsEvent,

        /// <summary>
        /// シークレット
        /// </summary>
        secret,

        /// <summary>
        /// ガチャ
        /// </summary>
        gacha,

        /// <summary>
        /// bgm
        /// </summary>
        bgm,

        /// <summary>
        /// 音楽
        /// </summary>
        music,

        /// <summary>
        /// イベントキャラクター
        /// </summary>
        eventCharacter,

        /// <summary>
        /// ライブ
        /// </summary>
        live,
    }
}
