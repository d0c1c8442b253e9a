using System.Collections.Generic;
using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// キャラクターグループビジネステーブル
    /// </summary>
    public class BELCharacterGroup
    {
        /// <summary>
        /// キャラクターグループ ユニークID
        /// </summary>
        public int id;
        /// <summary>
        /// キャラクターグループ説明
        /// </summary>
        public string description;
        /// <summary>
        /// 背景ジャケットマテリアル
        /// </summary>
        public BELJacketMaterial backgroundJacketMaterial;
        /// <summary>
        /// ロゴジャケットマテリアル
        /// </summary>
        public BELJacketMaterial logoJacketMaterial;
        /// <summary>
        /// エフェクトジャケットマテリアル
        /// </summary>
        public BELJacketMaterial effectJacketMaterial;
        /// <summary>
        /// 所属キャラクターリスト
        /// </summary>
        public List<BELCharacter> playerCharacterList;

    }
}
