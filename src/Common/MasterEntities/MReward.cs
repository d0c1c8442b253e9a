/*
 * Holds one reward row; num_for_show is stored as given, with no link to detail counts.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MReward
        {
        	public int id;
        	public string image_resource_name;
        	public string name;
        	public string description;
        	public int num_for_show;
        }
}
