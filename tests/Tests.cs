/*
 * xUnit tests that drive the scene from Program.Scene with morale 40 and one enemy, "SOS", at x =
 * 2. The constructor runs before every test, and Scene clears the static Loop, so each test starts
 * from a fresh scene. Each step advances time by 0.02 s. The tests cover walking and attacking
 * until game over, letter and Morse text, the targeting flash, hits and death, animation events,
 * and the system lookups.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so tests sharing the static scene never run at once.
public class Tests
{
    readonly List<Enemy> wave = new();
    readonly Game game;
    readonly Enemy enemy;

    public Tests()
    {
        game = Program.Scene(wave, 40f);
        wave.Add(enemy = Program.SpawnEnemy("SOS", 2f));
    }

    static void Steps(int count)
    {
        for (int i = 0; i < count; i++) Loop.Step();
    }

    [Fact]
    public void WalksInStopsAndAttacksUntilGameOver()
    {
        Loop.Step();
        // One step at the default speed moves the enemy 0.05, from 2 to 1.95.
        Assert.Equal(1.95f, enemy.transform.position.x, 4);
        Steps(60);
        // After 61 steps, the enemy stands near the end position 0 set in SpawnEnemy.
        Assert.InRange(enemy.transform.position.x, -0.06f, 0.4f);
        Assert.False(game.GetGameOver());
        Steps(100);
        // Within 100 more steps, the enemy's attacks bring morale from 40 to zero or below.
        Assert.True(game.GetGameOver());
        var late = Program.SpawnEnemy("E", 9f);
        Loop.Step();
        // An enemy spawned after game over stays at 9.
        Assert.Equal(9f, late.transform.position.x);
    }

    [Fact]
    public void LettersShowTheFirstLettersMorse()
    {
        enemy.SetTargetString("");
        enemy.SetShowMorse(false);
        Assert.Equal("SOS", Program.Text(enemy, "Letter").text);
        // After the empty target and the hidden Morse, the letter text still reads "SOS" and the
        // Morse text shows the code of its first letter.
        Assert.Equal("...", Program.Text(enemy, "Morse").text);
        Assert.False(Program.Text(enemy, "Morse").gameObject.activeSelf);
        // "?" maps to an empty string, which is why the joined string ends in a space.
        Assert.Equal("--.. ----- ", string.Join(" ", "z0?".Select(Game.LetterToMorseString)));
    }

    [Fact]
    public void TargetedFlashesWithTheLetterInTheTurretsColour()
    {
        var sprite = enemy.GetComponentInChildren<SpriteRenderer>();
        enemy.OnTargeted(0);
        Assert.Equal(game.GetTurrets()[0].GetColor(), sprite.color);
        // For 25 steps (0.5 s), the sprite tint must match the letter's colour on every step, and
        // then end white.
        for (int i = 0; i < 25; i++, Loop.Step())
            Assert.Equal(Program.Text(enemy, "Letter").color, sprite.color);
        Assert.Equal(Color.white, sprite.color);
    }

    [Fact]
    public void HitsLowerTheBarUntilDeathThenTheEnemyLeavesTheWave()
    {
        var sprite = enemy.GetComponentInChildren<SpriteRenderer>();
        var bar = enemy.transform.Find("HealthBar");
        Steps(100);
        // The three hits total 16 against the 10 health set by SpawnEnemy, so the bar must end at
        // 0.
        enemy.ReceiveAttack(4f);
        Assert.Equal(game.m_colorHitFlash, sprite.color);
        enemy.ReceiveAttack(6f);
        enemy.ReceiveAttack(6f);
        Assert.Equal(0f, bar.Find("HealthFront").localScale.x, 3);
        Assert.False(sprite.enabled || Program.Text(enemy, "Letter").gameObject.activeSelf || bar.gameObject.activeSelf);
        Assert.True(enemy.IsDead() && enemy.GetComponentInChildren<ParticleSystem>().isPlaying);
        // Within 52 steps (about 1.04 s) after death, the enemy has left the shared wave list, and
        // morale is still above zero.
        Steps(52);
        Assert.Empty(wave);
        Assert.False(game.GetGameOver());
    }

    [Fact]
    public void AnimationEventsSetSpeedAndIdle()
    {
        enemy.gameObject.SendMessage("AnimSetSpeed", 2f);
        Loop.Step();
        // Speed 2 doubles the step to 0.1, from 2 to 1.9.
        Assert.Equal(1.9f, enemy.transform.position.x, 4);
        enemy.gameObject.SendMessage("AnimReturnToIdle");
        Assert.Equal("idle", enemy.GetComponentInChildren<PowerTools.SpriteAnim>().m_clip.name);
    }

    [Fact]
    public void SystemsAreTheScenesAndAudioIsMadeOnceForTheCues()
    {
        var log = new System.IO.StringWriter();
        // Captures console output, because the stub AudioSource logs "sound: " plus the clip name
        // instead of playing it.
        System.Console.SetOut(log);
        Assert.Same(Object.FindObjectOfType<SystemMain>(), Systems.Main);
        Loop.Step();
        Assert.Same(Object.FindObjectOfType<SystemAudio>(), Systems.Audio);
        Assert.Contains("sound: splash", log.ToString());
    }
}
