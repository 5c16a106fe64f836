using UnityEngine;

/// <summary>
/// Plays the game's sounds (on the object named Audio).
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Plays the clip Sound/name from Resources once.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="volume"></param>
    public void PlayingSound(string name, float volume = 1f)
    {
        AudioClip clip = Resources.Load("Sound/" + name, typeof(AudioClip)) as AudioClip;
        GetComponent<AudioSource>().PlayOneShot(clip, volume);
    }
}
