using UnityEngine;

/// <summary>
/// Plays the game's effects and its three looping tracks; the sound switch is kept in PlayerPrefs.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public enum EEffect
    {
        UIClick,
        Button,
        AngryBABA,
        TimeMachine,
        MammothPowerUp,
        BoundEffect,
        Warning,
        MoonCreate,
        MeteoCreate,
        DrumCreate,
        BugCreate,
        UFOCreate,
        RocketCreate,
        PumpkinCreate,
        ItemCatch,
        Mammoth,
        AngryPointBox,
        PerfectPunch,
        Punch
    }

    public enum EBGM
    {
        Intro,
        Opening,
        Fly
    }

    private static SoundManager _instance;

    // Clips in EEffect / EBGM order (blank placeholders; a missing clip plays nothing)
    public AudioClip[] m_effectClips;
    public AudioClip[] m_bgmClips;

    [HideInInspector] public bool bSoundOn = true;

    private AudioSource m_effectSource;
    private AudioSource[] m_bgmSources;

    public static SoundManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;

        m_effectSource = gameObject.AddComponent<AudioSource>();

        // One looping source per track
        int bgmCount = System.Enum.GetValues(typeof(EBGM)).Length;
        m_bgmSources = new AudioSource[bgmCount];
        for (int i = 0; i < bgmCount; i++)
        {
            m_bgmSources[i] = gameObject.AddComponent<AudioSource>();
            m_bgmSources[i].loop = true;
        }

        // Sound is on until the player switches it off
        if (PlayerPrefs.GetInt("SoundOn", 1) == 1)
        {
            UnMute();
        }
        else
        {
            Mute();
        }
    }

    private AudioClip GetClip(AudioClip[] clips, int index)
    {
        if (clips == null || index >= clips.Length)
        {
            return null;
        }
        return clips[index];
    }

    public void PlayEffect(EEffect effect)
    {
        AudioClip clip = GetClip(m_effectClips, (int)effect);
        if (clip != null)
        {
            m_effectSource.PlayOneShot(clip);
        }
    }

    public void PlayBGM(EBGM bgm)
    {
        m_bgmSources[(int)bgm].clip = GetClip(m_bgmClips, (int)bgm);
        m_bgmSources[(int)bgm].Play();
    }

    public void StopBGM(EBGM bgm)
    {
        m_bgmSources[(int)bgm].Stop();
    }

    // The last two arguments (always 1 at the callers) are not used
    public void BGMVolume(EBGM bgm, float volume, float unused1, float unused2)
    {
        m_bgmSources[(int)bgm].volume = volume;
    }

    public void Mute()
    {
        SetSound(false);
    }

    public void UnMute()
    {
        SetSound(true);
    }

    private void SetSound(bool on)
    {
        bSoundOn = on;
        PlayerPrefs.SetInt("SoundOn", on ? 1 : 0);

        m_effectSource.mute = !on;
        for (int i = 0; i < m_bgmSources.Length; i++)
        {
            m_bgmSources[i].mute = !on;
        }
    }
}
