/*
 * Zero-based field positions of a login bonus record: id, title and start_at.
 */
namespace Game.Common.MasterEntities
{
	public enum Enum_LoginBonus
	{
		id = 0,
		title = 1,
		start_at = 2
	}
}
