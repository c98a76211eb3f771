/*
 * Handles menu audio. It saves the Master, Music and SFX levels to PlayerPrefs under the keys the
 * in-game sound code reads, and keeps the menu music source at the lower of master and music.
 */
using UnityEngine;

public class SoundSettings : MonoBehaviour
{
    public AudioSource m_MusicAudio;
    public AudioClip m_ButtonPress;
    
    void Start()
    {
        float master = PlayerPrefs.GetFloat("Master", 1.0f);
        float music = PlayerPrefs.GetFloat("Music", 1.0f);
        m_MusicAudio.volume = (master < music) ? master : music;
    }

    public void Master(float p_MasterVolume)
    {
        PlayerPrefs.SetFloat("Master", p_MasterVolume);
        float music = PlayerPrefs.GetFloat("Music", 1.0f);
        m_MusicAudio.volume = (p_MasterVolume < music) ? p_MasterVolume : music;
    }

    /// <summary>
    /// Only saves the value; this class has no effect source to adjust.
    /// </summary>
    public void SFX(float p_SFXVolume)
    {
        PlayerPrefs.SetFloat("SFX", p_SFXVolume);
    }

    /// <summary>
    /// Only saves the value; the menu volume picks it up on the next Master call, which rereads it.
    /// </summary>
    public void Music(float p_MusicVolume)
    {
        PlayerPrefs.SetFloat("Music", p_MusicVolume);
    }

    public void PlayBtnClick()
    {
        // Button clicks play through the music source, at its current volume.
        m_MusicAudio.PlayOneShot(m_ButtonPress);
    }
}
