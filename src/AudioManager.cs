using UnityEngine;

/// <summary>
/// 背景音乐和音效，过场景不销毁
/// </summary>
public class AudioManager : PersistentSingleton<AudioManager>
{
    public AudioSource audio_NormalBGM;
    [SerializeField] private AudioSource audio_SFX;
    [SerializeField] private AudioClip[] bgmClips;
    [SerializeField] private AudioClip[] sfxClips;
    // 当前随机背景音乐的名字
    public string randomBGMID;

    public void SetBGMValue(float value)
    {
        audio_NormalBGM.volume = value;
    }

    /// <summary>
    /// Plays the effect of that name once, at a slightly varied pitch.
    /// </summary>
    public void PlayMusicByName_ModulateSFX(string name)
    {
        // If no clip has that name, nothing plays.
        for (int i = 0; i < sfxClips.Length; i++)
        {
            if (sfxClips[i].name == name)
            {
                // The pitch stays set on the source until the next effect plays.
                audio_SFX.pitch = Random.Range(0.9f, 1.1f);
                audio_SFX.PlayOneShot(sfxClips[i]);
                return;
            }
        }
    }

    public void PlayRandomBGM()
    {
        // The integer Random.Range excludes its upper bound, so each clip can be picked. An empty
        // array would index out of range.
        AudioClip clip = bgmClips[Random.Range(0, bgmClips.Length)];
        audio_NormalBGM.clip = clip;
        audio_NormalBGM.Play();
        randomBGMID = clip.name;
    }
}
