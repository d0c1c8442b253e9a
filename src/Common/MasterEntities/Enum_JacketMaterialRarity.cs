/*
 * Zero-based field positions of a rarity record: id, image name and rarity_num.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_JacketMaterialRarity
	{
		id = 0,
		image_resource_name = 1,
		rarity_num = 2,
	}
}
