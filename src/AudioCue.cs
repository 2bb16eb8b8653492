/*
 * Holds one clip and plays it through the shared audio system when Play is called.
 */
using UnityEngine;

public class AudioCue : MonoBehaviour
{
    [SerializeField] AudioClip m_clip;

    public void Play()
    {
        Systems.Audio.Play(m_clip);
    }
}
