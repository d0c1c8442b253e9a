/*
 * Zero-based field positions of a character group record, with jacket material ids at 2 to 4.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_CharacterGroup
	{
		id = 0,
		description = 1,
		background_m_jacket_material_id = 2,
		logo_m_jacket_material_id = 3,
		effect_m_jacket_material_id = 4,
	}
}
