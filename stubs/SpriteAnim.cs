// Stand-in for PowerTools' sprite animation player: it keeps the clip it was told to play.
using UnityEngine;

namespace PowerTools;

public class SpriteAnim : MonoBehaviour
{
    public AnimationClip m_clip;
    public void Play(AnimationClip clip) => m_clip = clip;
}
