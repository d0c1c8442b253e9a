/*
 * Holds one scenario-choice row of an id and description text.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MScenarioChoice
        {
        	public int id;
        	public string description;
        }
}
