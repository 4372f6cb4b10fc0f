using UnityEngine;

/// <summary>
/// 音乐和音效
/// </summary>
public class AudioControl : MonoBehaviour
{
    public static AudioControl Instance;

    //音乐
    private AudioSource MusicSource;

    //音效
    private AudioSource SoundSource;

    void Awake()
    {
        Instance = this;
        MusicSource = gameObject.AddComponent<AudioSource>();
        SoundSource = gameObject.AddComponent<AudioSource>();
    }

    //循环播放音乐
    public void PlayMusic(string name)
    {
        MusicSource.clip = Resources.Load<AudioClip>(name);
        MusicSource.loop = true;
        MusicSource.Play();
    }

    public void StopMusic()
    {
        MusicSource.Stop();
    }

    //播放一次音效
    public void PlaySound(string name)
    {
        SoundSource.PlayOneShot(Resources.Load<AudioClip>(name));
    }

    public void StopSound()
    {
        SoundSource.Stop();
    }
}
