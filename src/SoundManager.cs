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
    /// Count is the channel total, so it must stay last.
    /// </summary>
    Count,
}

/// <summary>
/// サウンドを再生するモード
/// </summary>
public enum AudioPlayMode
{
	Once,		/// 1回
	Loop		/// ループ再生
}
