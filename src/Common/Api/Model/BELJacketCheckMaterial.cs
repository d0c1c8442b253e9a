using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// ジャケットマテリアルビジネステーブル
    /// </summary>
    public class BELJacketCheckMaterial
    {
        /// <summary>
        /// ジャケットマテリアルビジネステーブル
        /// </summary>
        public int jacketMaterialId;
        /// <summary>
        /// ジャケットマテリアルビジネステーブル
        /// </summary>
        public MJacketMaterial jacketMaterial;
        /// <summary>
        /// チェックポイント入手条件条件
        /// </summary> 
        public MCheckPointKeyMaterial checkPointKeyMaterial;
        /// <summary>
        /// チェックポイント入手条件条件
        /// </summary> 
        public MEventsCheckPointKeyMaterial eventCheckPointMaterial;
        /// <summary>
        /// ショップ情報
        /// </summary>
        public MItemShop mItemShop;
        /// <summary>
        /// マテリアル複数所持かどうか
        /// </summary>
        public bool isOwn;
    }
}
