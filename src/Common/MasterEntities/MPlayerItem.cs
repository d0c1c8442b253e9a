/*
 * Holds one player-item row; item_type is a bare int, and both item ids are stored as given.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MPlayerItem
        {
        	public int id;
        	public int player_id;
        	public int item_type;
        	public int m_item_id;
        	public int m_jacket_material_id;
        	public int num;
        }
}
