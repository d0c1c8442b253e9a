namespace Game.Common.MasterEntities
{

    /// <summary>
    /// Values after id are implicit, running 0 to 9, and equal the SoundMeta constants of the same
    /// name; reordering members breaks that match.
    /// </summary>
    public enum Enum_Sound
    {
        id = 0,
        /// <summary>
        /// 名前
        /// </summary>
        Name,
        /// <summary>
        /// サウンド名
        /// </summary>
        SoundName,
        /// <summary>
        /// 再生中ひとつの音ならし※シングル再生用
        /// </summary>
        PlayModeSingle,

        /// <summary>
        /// /再生中複数音同時に鳴るか※マルチ再生用
        /// </summary>
        PlayModeMulti,
        /// <summary>
        /// ボリューム量
        /// </summary>
        DefaultVolume,

        /// <summary>
        /// 音楽再生レイヤー※0（BGM）1〜（音声）31〜（効果音）101（環境音）
        /// </summary>
        Layer,
        /// <summary>
        /// ターゲット音楽再生レイヤー※はジングル中に減らす対象レイヤー
        /// </summary>
        TargetLayer,
        /// <summary>
        /// /音量減少値※はジングル中何パーセントへ減らすか
        /// </summary>
        VolumeReductionRate,

        /// <summary>
        /// ループするか
        /// </summary>
        Loop,
    }
}
