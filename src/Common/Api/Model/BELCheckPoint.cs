using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
	/// <summary>
	/// チェックポイントビジネステーブル
	/// </summary>
	public class BELCheckPoint
	{
		/// <summary>
		/// チェックポイント ユニークID
		/// </summary>
		public int id;
		/// <summary>
		/// ファン数付与量
		/// </summary>
		public int fan_num;
		/// <summary>
		/// 説明
		/// </summary>
		public string description;

	}

}
