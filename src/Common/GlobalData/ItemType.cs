namespace Game.Common.GlobalData
{
    /// <summary>
    /// アイテムのタイプ
    /// </summary>
    public enum ItemType : int
    {
        /// <summary>
        /// 未選択: the jacket editor's tab kinds before one is chosen
        /// </summary>
        All = 0, all = 0, actor = 0, character = 0, pose = 0, scene = 0,
        /// <summary>
        /// ロゴ
        /// </summary>
        logo = 1,
        /// <summary>
        /// エフェクト
        /// </summary>
        effect = 2,
        /// <summary>
        /// 装飾
        /// </summary>
        make = 3,
        /// <summary>
        /// 顔
        /// </summary>
        face = 4,
        /// <summary>
        /// カラダ
        /// </summary>
        body = 5,
        /// <summary>
        /// 背景
        /// </summary>
        background = 6,
        /// <summary>
        /// 復帰チケット回復
        /// </summary>
        TicketRecovery = 7,
        /// <summary>
        /// APもしくはTASK回復
        /// </summary>
        ApRecovery = 8,
        /// <summary>
        /// ガチャチケット
        /// </summary>
        gachaTicket = 9,
        /// <summary>
        /// ジャケットスナップ
        /// </summary>
        JacketSnap = 10,
        /// <summary>
        /// ジャケット素材
        /// </summary>
        JacketMaterial = 11,

        /// <summary>
        /// 所属チーム追加
        /// </summary>
        CharacterGroupAdd = 12,

        /// <summary>
        ///好感度ポイント追加
        /// </summary>
        FavorPointUp = 13,
    }
}
