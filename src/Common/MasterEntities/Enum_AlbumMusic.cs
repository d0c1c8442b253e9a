/*
 * Zero-based field positions of an album music record, from id to title.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_AlbumMusic
	{
		id = 0,
        m_character_group_id = 1,
        image_resource_name = 2,
        music_resource_name = 3,
        title = 4,
	}
}
