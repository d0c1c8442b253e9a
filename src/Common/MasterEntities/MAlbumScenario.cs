/*
 * Master-data row holding an album scenario's title, image resource name and type.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
    public class MAlbumScenario
    {
        public int id;

        public string title;

        public string image_resource_name;

        public int type;
    }
}
