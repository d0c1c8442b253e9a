/*
 * Zero-based field positions of a loading description, from id to image_resource_name at 3.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_LoadingDescription
	{
		id = 0,
		m_character_id = 1,
		description = 2,
		image_resource_name = 3,
	}
}
