using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// ジャケットマテリアルレアリティビジネステーブル
    /// </summary>
    public class BELJacketMaterialRarity
    {
        /// <summary>
        /// ジャケットマテリアルレアリティ ユニークID
        /// </summary>
        public int id;
        /// <summary>
        /// 画像アセットリソース名
        /// </summary>
        public string image_resource_name;
        /// <summary>
        /// レアリティ値
        /// </summary>
        public int rarity_num;
    }
}
