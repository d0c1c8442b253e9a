using UnityEngine;

/// <summary>
/// Two callbacks: one after setup ends, one for each updated item.
/// </summary>
public interface IInfiniteScrollSetup
{
	/// <summary>
	/// 設定が終わったとき追加で実行したいとき
	/// </summary>
	void OnPostSetupItems();

	/// <summary>
	/// スクロールビューで項目が更新された時に呼ばれます
	/// </summary>
	void OnUpdateItem(int itemCount,GameObject obj);
}
