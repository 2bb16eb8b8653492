/*
 * Holds the turrets and the shared morale that enemy attacks lower, and maps characters to Morse
 * strings.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    // International Morse for A-Z, then 0-9.
    const string k_symbols = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
    /// <summary>
    /// Split yields 36 codes, one per character of k_symbols, at the same index.
    /// </summary>
    static readonly string[] s_morse = (".- -... -.-. -.. . ..-. --. .... .. .--- -.- .-.. -- -. --- .--. --.- .-. ... - ..- ...- .-- -..- -.-- --.. "
        + "----- .---- ..--- ...-- ....- ..... -.... --... ---.. ----.").Split(' ');

    public Color m_colorHitFlash;

    [SerializeField] Turret[] m_turrets;
    [SerializeField] float m_morale = 100f;

    public Turret[] GetTurrets()
    {
        return m_turrets;
    }

    public bool GetGameOver()
    {
        // There is no reset; once morale reaches zero or less, the game stays over.
        return m_morale <= 0f;
    }

    public void AttackMorale(float damage)
    {
        m_morale -= damage;
    }

    public static string LetterToMorseString(char letter)
    {
        int index = k_symbols.IndexOf(char.ToUpperInvariant(letter));
        // Lower case is upper-cased first, so 'z' maps; characters outside A-Z and 0-9, such as
        // '?', give an empty string.
        return index < 0 ? "" : s_morse[index];
    }
}
