using System.Collections.Generic;
using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// キャラクター図鑑用ガチャ情報
    /// </summary>
    public class BELGachaCollectionMeterial
    {
        /// <summary>
        /// ガチャID
        /// </summary>
        public int id;
        /// <summary>
        /// 所持判定
        /// </summary>
        public bool isOwn;
        /// <summary>
        /// ボーナスシナリオ所有判定
        /// </summary>
        public bool isBonus;
        /// <summary>
        /// ガチャシナリオファイル名
        /// </summary>
        public string gacha_utage_file_name;
        /// <summary>
        /// ガチャシナリオファイルパス
        /// </summary>
        public string gacha_utage_file_path;
        /// <summary>
        /// ガチャシナリオの種別(0: スキップ不可 1:スキップ可能 2:設定系 3:デモ 4:スマートフォン用)
        /// </summary>
        public int gacha_scenario_type;
        /// <summary>
        /// ボーナスシナリオファイル名
        /// </summary>
        public string bonus_utage_file_name;
        /// <summary>
        /// ボーナスシナリオファイルパス
        /// </summary>
        public string bonus_utage_file_path;
        /// <summary>
        /// ボーナスシナリオの種別(0: スキップ不可 1:スキップ可能 2:設定系 3:デモ 4:スマートフォン用)
        /// </summary>
        public int bonus_scenario_type;
        /// <summary>
        /// ジャケットマテリアル情報
        /// </summary>
        public MJacketMaterial jacketMaterial;
        /// <summary>
        /// ジャケット画像
        /// </summary>
        public List<MJacketMaterialImage> jacketMaterialImage;
    }
}
