namespace Game.Common.MasterEntities
{

	/// <summary>
	/// チェックポイント
	/// </summary>
	public enum Enum_CheckPoint
	{
		/// <summary>
		/// チェックポイントID
		/// </summary>
		id = 0,

		/// <summary>
		/// 追っかけ
		/// </summary>
		fan_num = 1,

		/// <summary>
		/// 失敗説明文
		/// </summary>
		description_fail = 2,

		/// <summary>
		/// 成功説明文
		/// </summary>
		description_success = 3,

	}
}
