/*
 * Holds one event check-point row with its point value and fail and success texts.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MEventCheckPoint
        {
        	public int id;
        	public int point;
        	public string description_fail;
        	public string description_success;
        }
}
