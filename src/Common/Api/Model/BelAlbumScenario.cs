using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// シナリオ回想ビジネステーブル
    /// </summary>
    public class BELAlbumScenario
    {
        /// <summary>
        /// シナリオ回想 ユニークID
        /// </summary>
        public int id;
        /// <summary>
        /// タイトル
        /// </summary>
        public string title;
        /// <summary>
        /// 絵画アセットリソース名
        /// </summary>
        public string image_resource_name;
        /// <summary>
        /// シナリオ回想種別
        /// 1 = 一枚絵
        /// 2 = 複数枚絵
        /// </summary>
        public int type;

    }
}
