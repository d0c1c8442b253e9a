namespace Game.Common.GlobalData
{
    /// <summary>
    /// ショップメニューのタイプ
    /// </summary>
    public enum ItemShopType : int
    {
        /// <summary>
        /// アイテム情報
        /// </summary>		
        shop_item = 1,
        /// <summary>
        /// 材料
        /// </summary>		
        shop_material = 2,
        /// <summary>
        /// チケット
        /// </summary>
        shop_ticket = 3,
    }
}
