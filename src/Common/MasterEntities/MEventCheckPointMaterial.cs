/*
 * Links an event check point to a jacket material through two unchecked integer ids.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MEventCheckPointMaterial
        {
        	public int id;
        	public int m_event_check_point_id;
        	public int m_jacket_material_id;
        }
}
