/*
 * Zero-based field positions of an event character record, whose six jacket material ids fill
 * positions 6 to 11.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_EventCharacter
	{
		id = 0,
		name = 1,
		sub_name = 2,
		profile = 3,
		voice = 4,
		image_resource_name = 5,
		body_m_jacket_material_id = 6,
		face_m_jacket_material_id = 7,
		making_m_jacket_material_id = 8,
		background_m_jacket_material_id = 9,
		logo_m_jacket_material_id = 10,
		effect_m_jacket_material_id = 11,
	}
}
