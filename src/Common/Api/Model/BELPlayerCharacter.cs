using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
	/// <summary>
	/// ユーザ_キャラクタービジネステーブル
	/// </summary>
    public class BELPlayerCharacter
    {
		/// <summary>
		/// ユーザ_キャラクター ユニークID
		/// </summary>
        public int id;
		/// <summary>
		/// キャラクター
		/// </summary>
		public MCharacter character;
        /// <summary>
        /// 忠誠ポイント
        /// </summary>
        public int fan_num = 0;
        /// <summary>
        /// 信頼ポイント
        /// </summary>
        public int favor_point = 0;
        /// <summary>
        /// ライブ終了毎のファンポイント加算値
        /// </summary>
        public int get_fan_from_live;
        /// <summary>
        /// ライブ終了毎の信頼ポイント加算値
        /// </summary>
        public int got_favor_point;
        /// <summary>
        /// 体アセットマテリアル
        /// </summary>
        public MJacketMaterial bodyJacketMaterial;
        /// <summary>
        /// 体アセットマテリアルの番号
        /// </summary>
        public int bodySerialNum;
        /// <summary>
        /// 顔アセットマテリアル
        /// </summary>
        public MJacketMaterial faceJacketMaterial;
        /// <summary>
        /// 顔アセットマテリアルの番号
        /// </summary>
        public int faceSerialNum;
        /// <summary>
        /// メイキングアセットマテリアル
        /// </summary>
        public MJacketMaterial makingJacketMaterial;
        /// <summary>
        /// メイキングのマテリアル番号
        /// </summary>
        public int makeSerialNum;
        /// <summary>
        /// ジャケットポイント
        /// </summary>
        public int character_jacket_point;     
    }
}
