// Stand-in for PowerTools' SpriteAnim, the sprite animation player (a renderer part): it keeps the clip
// it was told to play.
using UnityEngine;

namespace PowerTools;

public class SpriteAnim : MonoBehaviour
{
    public AnimationClip m_clip;
    public void Play(AnimationClip clip) => m_clip = clip;
}
