/*
 * Holds one rarity row; rarity_num is a plain, unbounded int.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MJacketMaterialRarity
        {
        	public int id;
        	public string image_resource_name;
        	public int rarity_num;
        }
}
