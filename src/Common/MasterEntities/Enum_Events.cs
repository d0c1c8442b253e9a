namespace Game.Common.MasterEntities
{
    /// <summary>
    /// イベント
    /// </summary>
    public enum Enum_Events
    {
        /// <summary>
        /// Only id has an explicit value; start_at is 1 and the rest count up to
        /// backgroud_image_resource_name at 11, so inserting a member shifts every later index.
        /// </summary>
        id = 0,

        /// <summary>
        /// 開始日
        /// </summary>
        start_at,

        /// <summary>
        /// 終了日
        /// </summary>
        end_at,

        /// <summary>
        /// タイトル
        /// </summary>
        title,

        /// <summary>
        /// 説明文
        /// </summary>
        description,

        /// <summary>
        /// 画像リソース名
        /// </summary>
        image_resource_name,

        /// <summary>
        /// ユニット名
        /// </summary>
        unit_name,

        /// <summary>
        /// ユニットサイトURL
        /// </summary>
        unit_url,

        /// <summary>
        /// 報酬受け取りサイトURL
        /// </summary>
        reward_url,

        /// <summary>
        /// 開始前つぶやきサイトURL
        /// </summary>
        start_before_url,

        /// <summary>
        /// 開始後つぶやきサイトURL
        /// </summary>
        start_after_url,

        /// <summary>
        /// 背景画像リソース名
        /// </summary>
        backgroud_image_resource_name,
    }
}
