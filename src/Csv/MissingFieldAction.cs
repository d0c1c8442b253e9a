namespace Csv
{
	/// <summary>
	/// 缺少项目字段时采取的操作。
	/// </summary>
	public enum MissingFieldAction
	{
		/// <summary>
		/// 解析错误
		/// </summary>
		ParseError,

		/// <summary>
		/// 替换为空字符串
		/// </summary>
		ReplaceByEmpty,

		/// <summary>
		/// 替换为null
		/// </summary>
		ReplaceByNull
	}
}
