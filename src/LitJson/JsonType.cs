/*
 * Value kinds a JSON node can hold, with None first at 0.
 */
namespace LitJson
{
	public enum JsonType {
		None,

		Object,
		Array,
		String,
		Int,
		Long,
		Double,
		Boolean
	}
}
