namespace LitJson
{
	/// <summary>
	/// Starts above Char.MaxValue, so a token never shares a value with a char.
	/// </summary>
	internal enum ParserToken {
		// Lexer tokens (see section A.1.1. of the spec)
		None = System.Char.MaxValue + 1,
		Number,
		True,
		False,
		Null,
		CharSeq,
		// Single char
		Char,

		// Parser Rules (see section A.2.1)
		Text,
		Object,
		ObjectPrime,
		Pair,
		PairRest,
		Array,
		ArrayPrime,
		Value,
		ValueRest,
		String,

		// End of input
		End,

		// The empty rule
		Epsilon
	}
}
