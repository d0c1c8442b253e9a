using System;

namespace Csv
{
	/// <summary>
	/// 指定项目值是否应该修剪白色空间。
	/// </summary>
	[Flags]
	public enum ValueTrimmingOptions
	{
		/// <summary>
		/// 不修剪。
		/// </summary>
		None,

		/// <summary>
		/// 只修剪不带引号的项目值。
		/// </summary>
		UnquotedOnly = 1,

		/// <summary>
		/// 仅修剪带引号的项目值。
		/// </summary>
		QuotedOnly = 2,

		/// <summary>
		/// 修剪所有项目值。
		/// </summary>
		All = 3
	}
}
