/*
 * Zero-based field positions that link an album music entry to a character.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_AlbumMusicCharacter
	{
		id = 0,
        m_character_id = 1,
        m_album_music_id = 2,
	}
}
