/*
 * Holds one name entry, grouped by an integer type.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MPlayerName
        {
        	public int id;
        	public int type;
        	public string name;
        }
}
