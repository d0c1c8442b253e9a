/*
 * Holds one item row; value is a float, and type is a free string, not an enum.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MItem
        {
        	public int id;
        	public string type;
        	public float value;
        	public string name;
        	public string description;
        	public string image_resource_name;
        }
}
