using System.Collections.Generic;
using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// ユーザ_キャラクターグループビジネステーブル
    /// </summary>
    public class BELPlayerCharacterGroup
    {
        /// <summary>
        /// ユーザ_キャラクターグループ ユニークID
        /// </summary>
        public int id;
        /// <summary>
        /// キャラクターグループ
        /// </summary>
        public MCharacterGroup characterGroup;
        /// <summary>
        /// キャラクターID(左)
        /// </summary>
        public int left_m_character_id;
        /// <summary>
        /// 出演回数
        /// </summary>
        public int live_num;
        /// <summary>
        /// ライブ参加成功回数
        /// </summary>
        public int successed_live_num;
        /// <summary>
        /// 連続出演回数
        /// </summary>
        public int successive_live_num;
        /// <summary>
        /// キャラクターID(右)
        /// </summary>
        public int before_m_character_id;
        /// <summary>
        /// MキャラクターLの情報
        /// </summary>
        public MCharacter leftMCharacter;
        /// <summary>
        /// MキャラクターRの情報
        /// </summary>
        public MCharacter rightMCharacter;
        /// <summary>
        /// 背景ジャケットマテリアル
        /// </summary>
        public MJacketMaterial backgroundJacketMaterial;
        /// <summary>
        /// 背景ジャケットマテリアルシリアル番号
        /// </summary>
        public int bgSerialNum;
        /// <summary>
        /// ロゴジャケットマテリアル
        /// </summary>
        public MJacketMaterial logoJacketMaterial;
        /// <summary>
        /// ロゴジャケットマテリアルシリアル番号
        /// </summary>
        public int logoSerailNum;
        /// <summary>
        /// エフェクトジャケットマテリアル
        /// </summary>
        public MJacketMaterial effectJacketMaterial;
        /// <summary>
        /// エフェクトジャケットマテリアルシリアル番号
        /// </summary>
        public int effectSerialNum;
        /// <summary>
        /// ジャケットポイント
        /// </summary>
        public int jacket_point;

        /// <summary>
        /// These are the player's own characters in this group, with points and materials.
        /// leftMCharacter and rightMCharacter hold master data instead. The list has no
        /// initializer, so it is null until assigned.
        /// </summary>
        public List<BELPlayerCharacter> playerCharacterList;
    }
}
