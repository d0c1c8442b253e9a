/*
 * Zero-based field positions of a shop entry record, from id to is_show_shop at 11.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_ItemShop
	{
		id = 0,
		category = 1,
		name = 2,
		description = 3,
		m_item_id = 4,
		m_jacket_material_id = 5,
		spend_code = 6,
		price = 7,
		add_num = 8,
		start_at = 9,
		end_at = 10,
		is_show_shop = 11,
	}
}
