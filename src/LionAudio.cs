/*
 * Wraps the manager with game-level rules: main music on Bgm00, looping effects on Bgm01 and
 * one-shot effects, each scaled by the user's volume setting times 0.5 and skipped when that
 * setting is zero.
 */
using UnityEngine;

public class LionAudio
{
    const float MAX_VOLUME_BGM = 0.5f;
    const float MAX_VOLUME_SE = 0.5f;

    static string m_currentBGM = string.Empty;

    public static void ResetMainBgmVolume()
    {
        var volume = SystemGlobals.UserBgmVolume * MAX_VOLUME_BGM;
        AudioManager.Volume(AudioChannel.Bgm00, volume, 0.0f);
    }

    public static void PlayMainBgm(string name)
    {
        if (SystemGlobals.UserBgmVolume == 0)
        {
            return;
        }

        // Asking again for music that is already playing does nothing, so it does not restart from
        // the beginning.
        if (AudioManager.isPlaying(AudioChannel.Bgm00) && m_currentBGM == name)
        {
            return;
        }

        m_currentBGM = name;
        var volume = SystemGlobals.UserBgmVolume * MAX_VOLUME_BGM;
        AudioManager.Volume(AudioChannel.Bgm00, volume, 0.0f);
        AudioManager.PlayBGM(AudioChannel.Bgm00, name, AudioPlayMode.Loop);
    }

    public static void VolumeMainBgm(float volume, float time)
    {
        var v = (SystemGlobals.UserBgmVolume) * MAX_VOLUME_BGM;
        // volume is a factor of the scaled level: 0.5 at a user setting of 1 gives 0.25.
        AudioManager.Volume(AudioChannel.Bgm00, volume * v, time);
    }

    public static void StopMainBgm()
    {
        // Clearing the name lets a later PlayMainBgm of the same track pass the check that skips
        // repeats.
        m_currentBGM = string.Empty;
        AudioManager.Volume(AudioChannel.Bgm00, 0.0f, 0.2f);
    }

    public static void PlayLoopSE(string name)
    {
        if (SystemGlobals.UserSeVolume == 0)
        {
            return;
        }
        var volume = SystemGlobals.UserSeVolume * MAX_VOLUME_SE;
        AudioManager.Volume(AudioChannel.Bgm01, volume, 0.0f);
        AudioManager.PlayBGM(AudioChannel.Bgm01, name, AudioPlayMode.Loop);
    }

    public static void StopLoopSE()
    {
        AudioManager.Volume(AudioChannel.Bgm01, 0.0f, 0.2f);
    }

    public static void PlaySE(string name)
    {
        if (SystemGlobals.UserSeVolume == 0)
        {
            return;
        }
        var volume = SystemGlobals.UserSeVolume * MAX_VOLUME_SE;
        AudioManager.PlaySE(name, volume, 0f);
    }
}
