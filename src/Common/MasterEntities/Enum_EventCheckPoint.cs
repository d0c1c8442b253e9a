/*
 * Zero-based field positions of an event check point, from id to description_success.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_EventCheckPoint
	{
		id = 0,
		point = 1,
		description_fail = 2,
		description_success = 3,
	}
}
