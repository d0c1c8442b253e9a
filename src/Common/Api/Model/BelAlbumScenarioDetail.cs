using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// シナリオ回想詳細ビジネステーブル
    /// </summary>
    public class BELAlbumScenarioDetail
    {
        /// <summary>
        /// シナリオ回想詳細 ユニークID
        /// </summary>
        public int id;
        /// <summary>
        /// シナリオ回想
        /// </summary>
        public BELAlbumScenario albumScenario;
        /// <summary>
        /// シナリオファイル名
        /// </summary>
        public string utage_file_name;
        /// <summary>
        /// シナリオ回想詳細のアルバム並び順値
        /// </summary>
        public int album_order;

    }
}
