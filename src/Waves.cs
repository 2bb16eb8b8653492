using UnityEngine;
using System.Collections.Generic;

public class Waves : MonoBehaviour
{
    [SerializeField] List<Enemy> m_enemies = new List<Enemy>();

    // Removes a killed enemy from the wave's list.
    public void OnEnemyKilled(Enemy enemy)
    {
        m_enemies.Remove(enemy);
    }
}
