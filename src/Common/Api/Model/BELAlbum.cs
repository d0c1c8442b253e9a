using System.Collections.Generic;
using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
	/// <summary>
	/// アルバムビジネステーブル
	/// </summary>
	public class BELAlbum
	{
		///<summary>
		///ユーザ_アルバムのユニークID
		///</summary>
		public int id;
		///<summary>
		///キャラクターのユニークID
		///</summary>
		public int m_character_id;
		///<summary>
		///アルバム情報取得日
		///</summary>
		public int get_at;
		///<summary>
		///開錠済みかどうか
		///</summary>
		public bool isOpened = false;
	}

	/// <summary>
	/// CGアルバムビジネステーブル
	/// </summary>
	public class BELAlbumCgInfo : BELAlbum
	{
		/// <summary>
		/// タイトル
		/// </summary>
		public string title;
		/// <summary>
		/// CG絵画種別
		///1 = 通常画像
		///2 = 動画
		///3 = GIF画像
		///4 = 動画(用途不明)
		///5 = Movie
		/// </summary>
		public int type;
		/// <summary>
		/// 画像アセットリソース名
		/// </summary>
		public string image_resource_name;
		/// <summary>
		/// ボイスアセットリソース名
		/// </summary>
		public string voice_resource_name;
		/// <summary>
		/// キャラクターの名前
		/// </summary>
		public string characterName;
	}
	
	/// <summary>
	/// シナリオアルバムビジネステーブル
	/// </summary>
	public class BELAlbumScenarioInfo : BELAlbum
	{
		/// <summary>
		/// シナリオ回想リストのユニークID
		/// </summary>
		public int m_album_scenario_id;
		/// <summary>
		/// シナリオ回想詳細のユニークID
		/// </summary>
		public int m_album_scenario_detail_id;
        //<summary>
        //既読のシナリオ回想詳細のID一覧
        //</summary>
        public List<int> hasReadAlbumDetailIdList =new List<int>();
		/// <summary>
		/// タイトル
		/// </summary>
		public string title;
		/// <summary>
		/// 画像アセットリソース名
		/// </summary>
		public string image_resource_name;
		/// <summary>
		/// シナリオ回想種別
		/// 1 = 一枚絵
		/// 2 = 複数枚絵
		/// </summary>
		public int type;
        /// <summary>
        /// シナリオファイル名
        /// </summary>
        public string utage_file_name;
        /// <summary>
        /// キャラクターの名前
        /// </summary>
        public string characterName;
        /// <summary>
        /// [サーバ未対応]
        /// 最大シナリオ数
        /// </summary>
        public int totalCount;
	}

	/// <summary>
	/// 音楽アルバムビジネステーブル
	/// </summary>
	public class BELAlbumMusicInfo : BELAlbum
	{
		/// <summary>
		/// 画像アセットリソース名
		/// </summary>
		public string image_resource_name;
		/// <summary>
		/// 楽曲アセットリソース名
		/// </summary>
		public string music_resource_name;
		/// <summary>
		/// キャラクターの名前
		/// </summary>
		public string characterName;
        /// <summary>
        /// タイトル
        /// </summary>
        public string title;
	}
}
