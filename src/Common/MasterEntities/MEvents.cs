/*
 * Holds one event row as public fields with no behavior.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MEvents
        {
        	public int id;
        	/// <summary>
        	/// start_at and end_at are plain strings, so no parsing or range check happens here and
        	/// any date comparison must first parse them.
        	/// </summary>
        	public string start_at;
        	public string end_at;
        	public string title;
        	public string description;
        	public string image_resource_name;
        	public string unit_name;
        	public string unit_url;
        	public string reward_url;
        	public string start_before_url;
        	public string start_after_url;
        	public string backgroud_image_resource_name;
        }
}
