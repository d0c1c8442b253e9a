namespace Csv
{
	/// <summary>
	/// 读取项目时遇到语法错误时采取的操作。
	/// </summary>
	public enum ParseErrorAction
	{
		/// <summary>
		/// 发生自 fieldparser 事件（可以设置为引发异常）。
		/// </summary>
		RaiseEvent,

		/// <summary>
		/// 忽略当前行；读取下一行的项目。
		/// </summary>
		AdvanceToNextLine,

		/// <summary>
		/// 读取项目时引发异常。
		/// </summary>
		ThrowException
	}
}
