/*
 * Holds one check-point row with separate fail and success description texts.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MCheckPoint
        {
        	public int id;
        	public int fan_num;
        	public string description_fail;
        	public string description_success;
        }
}
