/*
 * Wraps the AudioSource found on the same object in Awake, so that source must be added first. A
 * given clip plays with PlayOneShot over the source, leaving the source's own clip alone;
 * ChangeSoundState mutes or unmutes and restarts that clip.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    public enum ProcessType
    {
        Normal,
        ChangeVolumeOnPlayerDied
    }

    public ProcessType process;
    AudioSource source;

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Plays the clip once, or the source's own clip for null.
    /// </summary>
    public void PlaySound(AudioClip clip)
    {
        if (clip == null)
            source.Play();
        else
            source.PlayOneShot(clip);
    }

    public void StopSound()
    {
        source.Stop();
    }

    public void SetVolume(float volume)
    {
        source.volume = volume;
    }

    public void ChangeSoundState(bool on)
    {
        source.mute = !on;
        source.Play();
    }
}
