/*
 * Holds one shop-listing row as public fields with no behavior.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MItemShop
        {
        	public int id;
        	public int category;
        	public string name;
        	public string description;
        	public int m_item_id;
        	public int m_jacket_material_id;
        	public string spend_code;
        	public int price;
        	public int add_num;
        	/// <summary>
        	/// start_at and end_at are unparsed strings, while price and add_num are plain ints
        	/// with no range check.
        	/// </summary>
        	public string start_at;
        	public string end_at;
        	public bool is_show_shop;
        }
}
