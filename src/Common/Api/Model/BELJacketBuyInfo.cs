using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// ユーザ_ジャケット情報
    /// </summary>
    public class BELJacketBuyInfo
    {
        /// <summary>
        /// 表示順
        /// </summary>
        public int id;
        /// <summary>
        /// ユーザ_キャラクター情報
        /// </summary>
        public Game.Api.Model.PlayerSignIn.PlayerCharacterGroup playerCharacterGroup;
        /// <summary>
        /// アイテムマスター情報
        /// </summary>
        public MItemShop itemShop;
        /// <summary>
        /// ジャケットマテリアル情報
        /// </summary>
        public MJacketMaterial jacketMaterial;
        /// <summary>
        /// ジャケット画像
        /// </summary>
        public MJacketMaterialImage jacketMaterialImage;
    }
}
