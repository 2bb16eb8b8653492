/*
 * Keeps the enemies of the current wave; a killed enemy is removed, and an enemy not in the list
 * is ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class Waves : MonoBehaviour
{
    [SerializeField] List<Enemy> m_enemies = new();

    public void OnEnemyKilled(Enemy enemy)
    {
        m_enemies.Remove(enemy);
    }
}
