/*
 * Zero-based field positions of an error message record: id, code, title and message.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_ErrorMessage
	{
		id = 0,
		error_code = 1,
		error_title = 2,
		error_message = 3,
	}
}
