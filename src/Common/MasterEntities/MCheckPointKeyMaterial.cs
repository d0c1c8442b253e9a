/*
 * Links a check point to a jacket material by two plain integer ids, without validation.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MCheckPointKeyMaterial
        {
        	public int id;
        	public int m_check_point_id;
        	public int m_jacket_material_id;
        	public int up_favor_point;
        }
}
