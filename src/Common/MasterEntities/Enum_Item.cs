/*
 * Zero-based field positions of an item record, from id to image_resource_name at 5.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_Item
	{
		id = 0,
		type = 1,
		value = 2,
		name = 3,
		description = 4,
		image_resource_name = 5,
	}
}
