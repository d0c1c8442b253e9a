/*
 * Master-data row linking a character id to an album music id.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
    public class MAlbumMusicCharacter
    {
        public int id;

        public int m_character_id;

        public int m_album_music_id;
    }
}
