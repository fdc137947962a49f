using UnityEngine;

/// <summary>
/// Sound effects, on GameMaster. Clips are indexed by the enum values; nothing plays while the
/// sound is switched off.
/// </summary>
public class Sound : MonoBehaviour
{
    public enum Button
    {
        Default
    }

    public enum Others
    {
        RubbishFall, // 垃圾下落（循环）
        QuestHint, // 任务提示
        Pickup, // 答对
        WrongAnswer, // 答错
        TimeWarning, // 时间不足
        Fall, // 落入垃圾桶
        PowerUp, // 使用道具
        Timeup, // 时间到
        Cancel, // 返回
        Win, // 过关
        Coin, // 金币
        Page // 翻页
    }

    public AudioSource effectSource;
    public AudioSource loopSource;
    public AudioClip[] buttonClips;
    public AudioClip[] otherClips;

    public static Sound instance;

    private const string PREFS_SOUND_ENABLED = "sound_enabled";

    void Awake()
    {
        instance = this;
    }

    public void PlayButton(Button type)
    {
        PlayOneShot(buttonClips[(int)type], 1f);
    }

    public void Play(Others type, float volume)
    {
        PlayOneShot(otherClips[(int)type], volume);
    }

    /// <summary>
    /// 循环播放，直到 StopLooping
    /// </summary>
    public void PlayLooping(Others type, float volume)
    {
        if (!IsEnabled())
        {
            return;
        }
        loopSource.clip = otherClips[(int)type];
        loopSource.loop = true;
        loopSource.volume = volume;
        loopSource.Play();
    }

    public void StopLooping()
    {
        loopSource.Stop();
    }

    public bool IsEnabled()
    {
        // 默认开启
        return MyPrefs.GetBool(PREFS_SOUND_ENABLED, true);
    }

    public void SetEnabled(bool enabled)
    {
        MyPrefs.SetBool(PREFS_SOUND_ENABLED, enabled);
        if (!enabled)
        {
            StopLooping();
        }
    }

    private void PlayOneShot(AudioClip clip, float volume)
    {
        if (!IsEnabled())
        {
            return;
        }
        effectSource.PlayOneShot(clip, volume);
    }
}
