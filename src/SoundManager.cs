using UnityEngine;

public enum SoundId
{
	Bgm00,
	Bgm01,
}

public enum AudioChannel
{
    Bgm00,
    Bgm01,
    /// <summary>
    /// Max is the channel total, so it must stay last.
    /// </summary>
    Max,
}

/// <summary>
/// サウンドを再生するモード
/// </summary>
public enum AudioPlayMode
{
	Once,		/// 1回
	Loop		/// ループ再生
}
