/*
 * Holds one purchasable product row as public fields with no behavior.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MProduct
        {
        	public int py_group_id;
        	public int id;
        	/// <summary>
        	/// product_id is a string key, separate from the integer id; coin, free_coin and
        	/// jpy_amount are plain ints.
        	/// </summary>
        	public string product_id;
        	public int platform_type;
        	public string platform_name;
        	public string name;
        	public string description;
        	public int coin;
        	public int free_coin;
        	public int jpy_amount;
        }
}
