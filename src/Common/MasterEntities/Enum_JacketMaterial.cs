/*
 * Zero-based field positions of a jacket material record, from id to image_resource_name at 10.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_JacketMaterial
	{
		id = 0,
		type = 1,
		title = 2,
		sell_price = 3,
		is_charge_material = 4,
		jacket_point = 5,
		m_jacket_material_rarity_id = 6,
		space = 7,
		only_m_character_id = 8,
		m_bonus_scenario_id = 9,
		image_resource_name = 10,
	}
}
