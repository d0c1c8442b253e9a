/*
 * Token kinds: structure markers, property names, scalar types and Null, with None first.
 */
using System;

namespace LitJson
{
	public enum JsonToken {
		None,

		ObjectStart,
		PropertyName,
		ObjectEnd,
		ArrayStart,
		ArrayEnd,
		Int,
		Long,
		Double,
		String,
		Boolean,
		Null
	}
}
