/*
 * Master-data row for an album music track, with its character group, image and music resource
 * names and title.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
    public class MAlbumMusic
    {
        public int id;

        public int m_character_group_id;

        public string image_resource_name;

        public string music_resource_name;

        public string title;
    }
}
