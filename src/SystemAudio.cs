/*
 * Plays clips as one-shots from a single audio source.
 */
using UnityEngine;

public class SystemAudio : MonoBehaviour
{
    AudioSource m_source;

    public void Play(AudioClip clip)
    {
        // The source is added on the first Play and reused afterwards.
        if (m_source == null)
            m_source = gameObject.AddComponent<AudioSource>();
        m_source.PlayOneShot(clip);
    }
}
