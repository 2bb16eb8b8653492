using UnityEngine;
using System.Collections;

public class SpriteTinter : MonoBehaviour
{
    public class FlashTintData
    {
        public Color m_colour;
        public float m_duration;
        // One flash's period: tinted for its first half, white for the second.
        public float m_rate;
    }

    public void StartFlash(FlashTintData data)
    {
        StartCoroutine(CoroutineFlash(data));
    }

    public void AddTint(Color colour, float duration)
    {
        StartCoroutine(CoroutineTint(colour, duration));
    }

    IEnumerator CoroutineFlash(FlashTintData data)
    {
        // Whole flashes in the duration, rounded so float error cannot drop or add one.
        int flashes = (int)(data.m_duration / data.m_rate + 0.5f);
        for (int i = 0; i < flashes; i++)
        {
            SetTint(data.m_colour);
            yield return new WaitForSeconds(data.m_rate * 0.5f);
            SetTint(Color.white);
            yield return new WaitForSeconds(data.m_rate * 0.5f);
        }
    }

    IEnumerator CoroutineTint(Color colour, float duration)
    {
        SetTint(colour);
        yield return new WaitForSeconds(duration);
        SetTint(Color.white);
    }

    void SetTint(Color colour)
    {
        GetComponentInChildren<SpriteRenderer>().color = colour;
    }
}
