/*
 * Zero-based field positions of a CG record, from id to voice_resource_name.
 */
namespace Game.Common.MasterEntities
{
	public enum Enum_CG
	{
		id = 0,
        m_character_id = 1,
        title = 2,
        type = 3,
        image_resource_name = 4,
        voice_resource_name = 5,
	}
}
