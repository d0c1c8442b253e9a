using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
	/// <summary>
	/// ボーナスシナリオビジネステーブル
	/// </summary>
	public class BELBonusScenario
	{
		/// <summary>
		/// ボーナス ユニークID
		/// </summary>
		public int id;
		/// <summary>
		/// チャプターグループ
		/// </summary>
		public BELChapterGroup chapterGroup;
		/// <summary>
		/// チャプター
		/// </summary>
		public BELChapter chapter;
		/// <summary>
		/// シナリオ話数
		/// </summary>
		public int scenario_index;
		/// <summary>
		/// タイトル
		/// </summary>
		public string title;
		/// <summary>
		/// シナリオファイル名
		/// </summary>
		public string utage_file_name;
		/// <summary>
		/// チェックポイント
		/// </summary>
		public BELCheckPoint checkPoint;
		/// <summary>
		/// 選択肢
		/// </summary>
		public BELScenarioChoice scenarioChoice;
		/// <summary>
		/// 次のシナリオ
		/// </summary>
		public BELScenario nextScenario;
		/// <summary>
		/// CG
		/// </summary>
		public BELCG cg;
		/// <summary>
		/// シナリオの種別(0: スキップ不可 1:スキップ可能 2:設定系)
		/// </summary>
		public int scenario_type;
		/// <summary>
		/// シナリオ回想詳細
		/// </summary>
		public BELAlbumScenarioDetail albumScenarioDetail;
		/// <summary>
		/// キャラクター
		/// </summary>
		public BELCharacter character;
		/// <summary>
		/// 音楽
		/// </summary>
		public BELMusic music;
		/// <summary>
		/// 解放時の消費生バーガーチケット枚数
		/// </summary>
		public int ticket_num;
		
	}
}
