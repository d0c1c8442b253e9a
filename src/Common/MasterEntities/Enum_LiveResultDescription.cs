/*
 * Zero-based field positions of a live result description, from id to description at 4.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_LiveResultDescription
	{
		id = 0,
		is_win = 1,
		m_character_id = 2,
		image_resource_name = 3,
		description = 4,
	}
}
