/*
 * Holds a turret's colour, which stays white unless set; the scene sets green.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{
    [SerializeField] Color m_color = Color.white;

    public Color GetColor()
    {
        return m_color;
    }
}
