/*
 * Tints the first SpriteRenderer in this object or its children with coroutines, either as
 * repeated flashes or as one timed tint.
 */
using UnityEngine;
using System.Collections;

public class SpriteTinter : MonoBehaviour
{
    public struct FlashTintData
    {
        public Color m_colour;
        public float m_duration;
        public float m_rate; // one flash's period, tinted for its first half
    }

    public void StartFlash(FlashTintData data)
    {
        // Rounded against float error.
        StartCoroutine(CoroutineTint(data.m_colour, data.m_rate * 0.5f, (int)(data.m_duration / data.m_rate + 0.5f)));
    }

    public void AddTint(Color colour, float duration)
    {
        // One tint for duration, followed by the same duration of white before the coroutine ends.
        StartCoroutine(CoroutineTint(colour, duration, 1));
    }

    IEnumerator CoroutineTint(Color colour, float duration, int times)
    {
        var sprite = GetComponentInChildren<SpriteRenderer>();
        for (int i = 0; i < times; i++)
        {
            sprite.color = colour;
            yield return new WaitForSeconds(duration);
            // Always returns to white rather than to the colour the sprite had before.
            sprite.color = Color.white;
            yield return new WaitForSeconds(duration);
        }
    }
}
