using System.Collections.Generic;
using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// ユーザ_アイテムビジネステーブル
    /// </summary>
    public class BELPlayerItem
    {
        /// <summary>
        /// ユーザ_アイテム ユニークID
        /// </summary>
        public int id;
		/// <summary>
		/// アイテム種別
		/// 1 = アイテム
		/// 2 = ジャケットマテリアル
		/// 3 = アイドル
		/// </summary>
        public int item_type;
        /// <summary>
        /// アイテム
        /// </summary>
        public BELItem item;
        /// <summary>
        /// ジャケットマテリアル
        /// </summary>
        public MJacketMaterial jacketMaterial;
        /// <summary>
        /// ジャケットマテリアルレアリティ
        /// </summary>
        public MJacketMaterialRarity jacketMaterialRarity;
        /// <summary>
        /// ジャケットマテリアル画像
        /// </summary>
        public List<MJacketMaterialImage> jacketMaterialImage;
        /// <summary>
        /// キャラクター
        /// </summary>
        public MCharacter character;
        /// <summary>
        /// 所持数
        /// </summary>
        public int num;
        /// <summary>
        /// ゲット値
        /// </summary>
        public int created_at;
        /// <summary>
        /// 製造番号
        /// </summary>
        public int serialNum;
        /// <summary>
        /// 信頼度ポイント
        /// </summary>
        public int favor_point;
        /// <summary>
        /// 説明分
        /// </summary>
        public string description;
    }
}
