/*
 * Zero-based field positions of a reward record, from id to num_for_show at 4.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_Reward
	{
		id = 0,
		image_resource_name = 1,
		name = 2,
		description = 3,
		num_for_show = 4,
	}
}
