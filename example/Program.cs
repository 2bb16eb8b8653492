/*
 * Builds a scene by hand, spawns one enemy per command-line argument at x = 2, and runs up to 2000
 * fixed steps until morale runs out. Scene must come first, because its Loop.Clear wipes every
 * object made before it. SpawnEnemy wires each enemy's children, clips, cues and health through
 * Set. The main loop targets every enemy at step 50, hits the first one on every step from then
 * on, and logs each enemy's text, position, bar and state every 50 steps.
 */
using System.Collections.Generic;
using UnityEngine;

// The start: plays Unity's part, placing the scene and enemies and stepping the loop.
public static class Program
{
    public static Game Scene(List<Enemy> enemies, float morale)
    {
        // Resets the shared object and coroutine lists, so FindObjectOfType never returns objects
        // from an earlier scene.
        Loop.Clear();
        // Waves gets the same list instance the caller later fills, so enemies added afterwards
        // are the ones it can remove.
        new GameObject("Waves").AddComponent<Waves>().Set("m_enemies", enemies);
        new GameObject("SystemMain").AddComponent<SystemMain>();
        return new GameObject("Game").AddComponent<Game>()
            .Set("m_turrets", new[] { new GameObject("Turret").AddComponent<Turret>().Set("m_color", new Color(0f, 1f, 0f)) })
            .Set("m_morale", morale).Set("m_colorHitFlash", new Color(1f, 0f, 0f));
    }

    public static Enemy SpawnEnemy(string letters, float x)
    {
        var root = new GameObject("Enemy");
        root.transform.position = new Vector3(x, 0f, 0f);
        root.AddComponent<SpriteRenderer>();
        root.AddComponent<SpriteTinter>();
        root.AddComponent<PowerTools.SpriteAnim>();
        // The child names matter because callers look them up with
        // Find("HealthBar").Find("HealthFront") and Find("Letter") or Find("Morse").
        var bar = new GameObject("HealthBar", root.transform).transform;
        new GameObject("HealthBack", bar);
        new GameObject("HealthFront", bar);
        var enemy = root.AddComponent<Enemy>()
            .Set("m_idle", new AnimationClip { name = "idle" })
            .Set("m_walk", new AnimationClip())
            .Set("m_attack", new AnimationClip())
            .Set("m_health", 10f)
            .Set("m_textLetter", new GameObject("Letter", root.transform).AddComponent<TextMesh>())
            .Set("m_textMorse", new GameObject("Morse", root.transform).AddComponent<TextMesh>())
            .Set("m_spawnSplash", root.AddComponent<AudioCue>().Set("m_clip", new AudioClip { name = "splash" }))
            .Set("m_deathSquelch", root.AddComponent<AudioCue>().Set("m_clip", new AudioClip { name = "squelch" }))
            .Set("m_gibs", root.AddComponent<ParticleSystem>());
        enemy.SetEndPosX(0f);
        enemy.SetTargetString(letters);
        return enemy;
    }

    public static TextMesh Text(Enemy enemy, string child)
    {
        // Find matches only a direct child by exact name, and a missing child throws here.
        return enemy.transform.Find(child).GetComponentInChildren<TextMesh>();
    }

    public static void Main(string[] args)
    {
        var wave = new List<Enemy>();
        var game = Scene(wave, 100f);
        foreach (var letters in args)
            wave.Add(SpawnEnemy(letters, 2f));
        // Iterates a copy, because the wave list can shrink once an enemy dies (the tests see it
        // empty after a death).
        var enemies = wave.ToArray();
        // By step 50 all stand at the turrets.
        for (int step = 1; step <= 2000 && !game.GetGameOver(); step++)
        {
            Loop.Step();
            foreach (var e in enemies)
            {
                if (step == 50)
                    e.OnTargeted(0);
                // At 3 damage per step, the first enemy passes the 10 health set in SpawnEnemy by
                // its fourth hit, at step 53.
                if (step >= 50 && e == enemies[0])
                    e.ReceiveAttack(3f);
                // Logs on steps 1, 51, 101 and so on.
                if (step % 50 == 1)
                    Debug.Log($"'{e.GetTargetString()}' '{Text(e, "Morse").text}' x {e.transform.position.x:0.00} "
                        + $"bar {e.transform.Find("HealthBar").Find("HealthFront").localScale.x:0.0} dead {e.IsDead()}");
            }
        }
        Debug.Log($"wave: {wave.Count}, game over: {game.GetGameOver()}");
    }
}
