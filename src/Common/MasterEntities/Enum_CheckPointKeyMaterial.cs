namespace Game.Common.MasterEntities
{

	/// <summary>
	/// チェックポイントのキー素材
	/// </summary>
	public enum Enum_CheckPointKeyMaterial
	{
		/// <summary>
		/// チェックポイントのキー素材ID
		/// </summary>
		id = 0,

		/// <summary>
		/// チェックポイントID
		/// </summary>
		m_check_point_id = 1,

		/// <summary>
		/// ジャケットマテリアル
		/// </summary>
		m_jacket_material_id = 2,

		/// <summary>
		/// 好感度ポイント上昇値
		/// </summary>
		up_favor_point = 3,

	}
}
