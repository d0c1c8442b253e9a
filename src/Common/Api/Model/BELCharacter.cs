using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// キャラクタービジネステーブル
    /// </summary>
    public class BELCharacter
    {
        /// <summary>
        /// キャラクター ユニークID
        /// </summary>
        public int id;
        /// <summary>
        /// キャラクター名
        /// </summary>
        public string name;
        /// <summary>
        /// プロフィール
        /// </summary>
        public string profile;
        /// <summary>
        /// ボイス名
        /// </summary>
        public string voice;
        /// <summary>
        /// アセットリソース名
        /// </summary>
        public string image_resource_name;

        /// <summary>
        /// ボディジャケットマテリアル
        /// </summary>
        public BELJacketMaterial bodyJacketMaterial;
        /// <summary>
        /// フェイスジャケットマテリアル
        /// </summary>
        public BELJacketMaterial faceJacketMaterial;
        /// <summary>
        /// メイキングジャケットマテリアル
        /// </summary>
        public BELJacketMaterial makingJacketMaterial;
        /// <summary>
        /// キャラクターのFIXED標準Y座標
        /// </summary>
        public int y_offset;
    }
}
