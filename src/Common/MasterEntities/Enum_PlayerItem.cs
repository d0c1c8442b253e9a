/*
 * Zero-based field positions of a player item record, from id to num at 5.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_PlayerItem
	{
		id = 0,
		player_id = 1,
		item_type = 2,
		m_item_id = 3,
		m_jacket_material_id = 4,
		num = 5,
	}
}
