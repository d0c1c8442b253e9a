/*
 * Master-data row for one character's CG entry: title, type, and image and voice resource names.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
    public class MCG
    {
        public int id;

        public int m_character_id;

        public string title;

        public int type;

        public string image_resource_name;

        public string voice_resource_name;
    }
}
