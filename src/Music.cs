using UnityEngine;

/// <summary>
/// Background music, on GameMaster. The source's clip loops while the music is switched on.
/// </summary>
public class Music : MonoBehaviour
{
    public AudioSource source;

    public static Music instance;

    private const string PREFS_MUSIC_ENABLED = "music_enabled";

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (IsEnabled())
        {
            PlayLoop();
        }
    }

    public bool IsEnabled()
    {
        // 默认开启
        return MyPrefs.GetBool(PREFS_MUSIC_ENABLED, true);
    }

    /// <summary>
    /// 保存开关；updateNow 为 true 时立即开始或停止播放
    /// </summary>
    public void SetEnabled(bool enabled, bool updateNow)
    {
        MyPrefs.SetBool(PREFS_MUSIC_ENABLED, enabled);
        if (!updateNow)
        {
            return;
        }
        if (enabled)
        {
            PlayLoop();
        }
        else
        {
            source.Stop();
        }
    }

    private void PlayLoop()
    {
        if (source.isPlaying)
        {
            return;
        }
        source.loop = true;
        source.Play();
    }
}
