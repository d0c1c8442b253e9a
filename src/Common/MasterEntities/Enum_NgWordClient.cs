/*
 * Zero-based field positions of an NG word record: id, then word_text.
 */
namespace Game.Common.MasterEntities
{
    /// <summary>
    /// NGワードのクライアント側の処理
    /// </summary>
	public enum Enum_NgWordClient
	{
		id = 0,
		word_text = 1,
    }
}
