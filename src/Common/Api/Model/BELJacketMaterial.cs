using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// ジャケットマテリアルビジネステーブル
    /// </summary>
    public class BELJacketMaterial
    {
        /// <summary>
        /// ジャケットマテリアル ユニークID
        /// </summary>
        public int id;
        /// <summary>
        /// マテリアルタイプ(1 = 体, 2 = 顔, 3 = メイキング, 4 = 背景, 5 = ロゴ, 6 = エフェクト)
        /// </summary>
        public int type;
        /// <summary>
        /// 売却価格
        /// </summary>
        public int sell_price;
        /// <summary>
        /// チャージ用マテリアルかどうか(0=通常, 1=チャージ用)
        /// </summary>
        public int is_charge_material;
        /// <summary>
        /// ジャケットポイント
        /// </summary>
        public int jacket_point;
        /// <summary>
        /// ジャケットマテリアルレアリティ
        /// </summary>
        public BELJacketMaterialRarity jacketMaterialRarity;
        /// <summary>
        /// 消費枠数
        /// </summary>
        public int space;
        /// <summary>
        /// ボーナスシナリオ情報
        /// </summary>
        public MScenario bonusScenario;
    }
}
