namespace Game.Common.MasterEntities
{

	/// <summary>
	/// Unlike the other tables, id is not 0; py_group_id takes 0, so code reading id by index must
	/// use 1.
	/// </summary>
	public enum Enum_Product
	{
		/// <summary>
		/// 商品グループID
		/// </summary>
		py_group_id = 0,

		/// <summary>
		/// 商品ID
		/// </summary>
		id = 1,

		/// <summary>
		/// プロダクトID
		/// </summary>
		product_id = 2,

		/// <summary>
		/// プラットフォーム区分
		/// </summary>
		platform_type = 3,

		/// <summary>
		/// プラットフォーム名
		/// </summary>
		platform_name = 4,

		/// <summary>
		/// 商品名
		/// </summary>
		name = 5,

		/// <summary>
		/// 商品説明文
		/// </summary>
		description = 6,
		/// <summary>
		/// 有償コイン枚数
		/// </summary>
		coin = 7,
		/// <summary>
		/// 無償コイン枚数
		/// </summary>
		free_coin = 8,
		/// <summary>
		/// 購入金
		/// </summary>
		jpy_amount = 9,
	}
}
