/*
 * Zero-based field positions of a face favor record, from id to description at 4.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_FaceFavor
	{
		id = 0,
		m_character_id = 1,
		favor_point = 2,
		m_jacket_material_id = 3,
		description = 4,
	}
}
