using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// 選択肢ビジネステーブル
    /// </summary>
    public class BELScenarioChoice
    {
        /// <summary>
        /// 選択肢 ユニークID
        /// </summary>
        public int id;
        /// <summary>
        /// 説明
        /// </summary>
        public string description;

    }
}
