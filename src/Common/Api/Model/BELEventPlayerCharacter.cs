using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
	/// <summary>
	/// ユーザ_イベントキャラビジネステーブル
	/// </summary>
	public class BELEventPlayerCharacter
	{
		/// <summary>
		/// m_event_character id
		/// </summary>
		public int id;
		/// <summary>
		/// event character
		/// </summary>
		public MEventCharacter eventCharacter;
		/// <summary>
		/// 出演回数
		/// </summary>
		public int liveNum;
		/// <summary>
		/// ライブ成功回数
		/// </summary>
		public int successed_live_num;
		/// <summary>
		/// 連続出演回数
		/// </summary>
		public int successive_live_num;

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
        public int logoSerialNum;
        ///<summary>
        /// エフェクトジャケットマテリアル
        /// </summary>
        public MJacketMaterial effectJacketMaterial;
        ///<summary>
        /// エフェクトジャケットマテリアルシリアル番号
        /// </summary>
        public int effectSerialNum;
        /// <summary>
        /// FEVER終了時刻
        /// </summary>
        public int fever_end_at;
        /// <summary>
        /// イベントの物語が終了したかどうか
        /// </summary>
        public bool has_finished;
        /// <summary>
        /// 現在出演中かどうか
        /// </summary>
        public bool is_current;
        /// <summary>
        /// ジャケットポイント
        /// </summary>
        public int jacket_point;
	}
}
