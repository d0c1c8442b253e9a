/*
 * Zero-based field positions of an album scenario record, from id to type.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_AlbumScenario
	{
		id = 0,
        title = 1,
        image_resource_name = 2,
        type = 3,
	}
}
