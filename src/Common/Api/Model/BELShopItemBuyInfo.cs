using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// ユーザ_ジャケット情報
    /// </summary>
    public class BELShopItemBuyInfo
    {
        /// <summary>
        /// 表示順
        /// </summary>
        public int id;
        /// <summary>
        /// アイテムマスター情報
        /// </summary>
        public MItemShop itemShop;
        /// <summary>
        /// Item master entry that this shop row sells, next to its itemShop listing.
        /// </summary>
        public MItem item;
    }
}
