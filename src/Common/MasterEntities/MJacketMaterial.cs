/*
 * Holds one jacket-material row as public fields, plus a nested enum naming the six material
 * kinds.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MJacketMaterial
        {
        	/// <summary>
        	/// The material kinds of the type column, numbered as ItemType
        	/// </summary>
        	public enum JacketMaterialType { LOGO = 1, EFFECT = 2, MAKE = 3, FACE = 4, BODY = 5, BACKGROUND = 6 }
        	public int id;
        	/// <summary>
        	/// A plain int rather than JacketMaterialType, so comparing it needs a cast, for
        	/// example (JacketMaterialType)type == JacketMaterialType.FACE for 4, and values
        	/// outside 1 to 6 pass through unchecked.
        	/// </summary>
        	public int type;
        	public string title;
        	public int sell_price;
        	/// <summary>
        	/// Declared int rather than bool.
        	/// </summary>
        	public int is_charge_material;
        	public int jacket_point;
        	public int m_jacket_material_rarity_id;
        	public int space;
        	public int only_m_character_id;
        	public int m_bonus_scenario_id;
        	public string image_resource_name;
        }
}
