/*
 * Zero-based field positions of a character record, with three jacket material ids at positions 5
 * to 7.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_Character
	{
		id = 0,
        name = 1,
        profile = 2,
        voice = 3,
        image_resource_name = 4,
        body_m_jacket_material_id = 5,
        face_m_jacket_material_id = 6,
        making_m_jacket_material_id = 7,
        y_offset = 8,
	}
}
