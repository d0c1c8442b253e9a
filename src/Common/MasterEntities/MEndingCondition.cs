/*
 * Holds one ending-condition row of three integer thresholds; nothing here compares or validates
 * them.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MEndingCondition
        {
        	public int id;
        	public int special_favor_point;
        	public int special_fan_num;
        	public int good_favor_point;
        }
}
