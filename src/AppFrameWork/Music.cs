/*
 * Plays background music and sound effects through two AudioSources added to its own GameObject,
 * one looping for music and one for one-shot sounds. Awake loads the saved music volume, sound
 * volume and vibrate flag from LocalStorage before Start applies the music volume to its source.
 * Clips are fetched by name from App.SpawnPoolManager, and sound volume is applied to each clip as
 * it plays.
 */
using UnityEngine;

namespace AppFrameWork
{
//音效
public class Music : MonoBehaviour
{
    /// <summary>
    /// Defaults used when no saved settings exist; loadMusicSetting overwrites all three when a
    /// stored record is found.
    /// </summary>
    float m_fMusicVolume = 1.0f;
    float m_fSoundVolume = 0.7f;
    bool m_bVibrate = true;
    /// <summary>
    /// Name of the clip last started by playMusic; it is updated only after a clip loads, so a
    /// failed load lets the same name be tried again.
    /// </summary>
    string m_strCurMusic = "";

    private static Music _instance;

    AudioSource m_MusicAudio;
    AudioSource m_SoundAudio;

    public static Music Instance => _instance;

    void Awake()
    {
        m_MusicAudio = gameObject.AddComponent<AudioSource>();
        m_MusicAudio.playOnAwake = false;
        m_MusicAudio.loop = true;
        m_SoundAudio = gameObject.AddComponent<AudioSource>();
        m_SoundAudio.playOnAwake = false;
        m_SoundAudio.loop = false;
        _instance = this;

        loadMusicSetting();
    }

    void Start()
    {
        if (m_MusicAudio)
        {
            m_MusicAudio.volume = m_fMusicVolume;
        }
    }

    //播放背景音乐
    public void playMusic(string filename, float delay = 0)
    {
        // Asking for the track that is already playing does nothing, so it is not restarted from
        // the beginning.
        if (m_strCurMusic == filename)
        {
            return;
        }


        AudioClip clip = App.SpawnPoolManager.Spawn_AudioClip(filename);
        if (null == clip)
        {
            Debug.LogError("音乐文件不存在: " + filename);
            return;
        }
        if (m_MusicAudio.isPlaying)
        {
            m_MusicAudio.Stop();
        }

        m_MusicAudio.clip = clip;
        m_MusicAudio.PlayDelayed(delay);
        m_strCurMusic = filename;
    }

    public void pauseMusic()
    {
        m_MusicAudio.Pause();
    }

    public void unPauseMusic()
    {
        m_MusicAudio.UnPause();
    }

    //播放音效
    public void playSound(string filename, float scale = 1)
    {
        // An exact zero volume skips the clip lookup entirely; the clip overload below repeats the
        // check for callers that pass a clip directly.
        if (m_fSoundVolume == 0)
        {
            return;
        }

        AudioClip clip = App.SpawnPoolManager.Spawn_AudioClip(filename);
        if (null == clip)
        {
            Debug.LogError("音乐文件不存在: " + filename);
            return;
        }

        playSound(clip, scale);
    }

    public void playSound(AudioClip clip, float scale = 1)
    {
        if (m_fSoundVolume == 0)
        {
            return;
        }

        // Volume is worked out per shot, so with sound volume 0.7 and scale 0.5 the clip plays at
        // 0.35, and the source's own volume is never changed.
        m_SoundAudio.PlayOneShot(clip, m_fSoundVolume * scale);
    }

    public void playSound3D(string filename, Vector3 position)
    {
        if (m_fSoundVolume == 0)
        {
            return;
        }

        AudioClip clip = App.SpawnPoolManager.Spawn_AudioClip(filename);
        if (null == clip)
        {
            Debug.LogError("音乐文件不存在: " + filename);
            return;
        }

        playSound3D(clip, position);
    }

    public void playSound3D(AudioClip clip, Vector3 position)
    {
        if (m_fSoundVolume == 0)
        {
            return;
        }

        // Hands the clip to playSound with the default scale of 1, on the shared sound source.
        playSound(clip);
    }

    public void playButtonAudio(string vTagType)
    {
        playSound("click");
    }

    public void setMusicVolume(float volume)
    {
        if (m_fMusicVolume != volume)
        {
            m_fMusicVolume = volume;

            // Saving writes all three settings together, so each setter also stores the current
            // values of the other two.
            saveMusicSetting();

            if (m_MusicAudio)
            {
                m_MusicAudio.volume = m_fMusicVolume;
            }
        }
    }

    public float getMusicVolume()
    {
        return m_fMusicVolume;
    }

    public void setSoundVolume(float volume)
    {
        if (m_fSoundVolume != volume)
        {
            m_fSoundVolume = volume;
            // No source is updated here because playSound reads m_fSoundVolume on every shot.
            saveMusicSetting();
        }
    }

    public float getSoundVolume()
    {
        return m_fSoundVolume;
    }

    static string _MUSIC_VOLUME = "_musicVolume_";
    static string _SOUND_VOLUME = "_soundVolume_";

    public void loadMusicSetting()
    {
        var data = LocalStorage.getItem("_SettingData_");

        // With no stored record, the field defaults stay in effect.
        if (data != null)
        {
            m_fMusicVolume = data["musicVolume"].AsFloat;
            m_fSoundVolume = data["soundVolume"].AsFloat;
            m_bVibrate = data["vibrate"].AsBool;
        }
    }

    public void saveMusicSetting()
    {
        SimpleJSON.JSONClass datas = new SimpleJSON.JSONClass();
        datas.Add("musicVolume", new SimpleJSON.JSONData(m_fMusicVolume));
        datas.Add("soundVolume", new SimpleJSON.JSONData(m_fSoundVolume));
        datas.Add("vibrate", new SimpleJSON.JSONData(m_bVibrate));
        LocalStorage.setItem("_SettingData_", datas);
    }

    public void Vibrate()
    {
        if (m_bVibrate)
        {
        }
    }

    public void setVibrate(bool value)
    {
        if (m_bVibrate != value)
        {
            m_bVibrate = value;

            saveMusicSetting();
        }
    }

    public bool getVibrate()
    {
        return m_bVibrate;
    }

}
}
