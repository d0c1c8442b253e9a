using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
	/// <summary>
	/// アイテムビジネステーブル
	/// </summary>
	public class BELItem
	{
		/// <summary>
		/// アイテム ユニークID
		/// </summary>
		public int id;
		/// <summary>
		/// アイテム種別
		/// </summary>
		public string type;
		/// <summary>
		/// 効力値
		/// </summary>
		public float value;
		/// <summary>
		/// 名称
		/// </summary>
		public string name;
		/// <summary>
		/// 説明文
		/// </summary>
		public string description;
		/// <summary>
		/// 画像アセットリソース名
		/// </summary>
		public string image_resource_name;

	}

}
