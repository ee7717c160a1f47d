/*
 * Checks level 1's foot soldiers and drones, alone and as waves, against the hero's combo and
 * health. Battle restarts the level without the boss, waits for the first wave and keeps one enemy
 * of the wanted kind, filling the static hero and hud fields the other helpers read. Combo and
 * Strike place the enemy within the hero's reach before pressing Fire1, and Count reads the
 * spawner's enemy counter through reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    static GameObject hero;
    static HealthBar hud;

    // Level 1 with the boss taken out and the first wave in; only the first enemy of the kind
    // asked for is kept.
    static GameObject Battle(string kind)
    {
        Play.Begin(1);
        UnityEngine.Object.Destroy(Play.Find("Lvl1Boss"));
        Play.Frames(2);
        hero = Play.Find("character_hero");
        hud = Play.Find("GUI").GetComponent<HealthBar>();
        List<GameObject> enemies = Enemies();
        // If no enemy of that kind exists, kept is null and every enemy is destroyed.
        GameObject kept = enemies.Find(e => e.name == kind + "(Clone)");
        foreach (GameObject e in enemies) if (e != kept) UnityEngine.Object.Destroy(e);
        return kept;
    }

    static List<GameObject> Enemies()
    {
        return Engine.objects.FindAll(o => o.GetComponent<Unit>() != null);
    }

    static float Distance(GameObject enemy)
    {
        return (enemy.transform.position - hero.transform.position).magnitude;
    }

    static int Count()
    {
        return Play.Get<int>(Play.Find("EnemySpawn").GetComponent<EnemySpawn>(), "numEnemies");
    }

    // A combo of as many steps as asked, with the enemy in every step's hit box.
    static void Combo(GameObject enemy, int steps, float height = 0)
    {
        enemy.transform.position = hero.transform.position + new Vector3(1, height, 4);
        Play.Run("press Fire1", "wait 5");
        if (steps > 1) Play.Run("press Fire1");
        // The third press waits for attack2start, since a step is added only while the previous
        // one plays.
        Play.Until(() => Engine.Playing(hero) == "attack2start");
        if (steps > 2) Play.Run("press Fire1");
    }

    [Fact]
    public void FootSoldierWalksInChasesCirclesAttacksOnceAndDiesOnTheThirdComboHit()
    {
        GameObject soldier = Battle("foot_soldier");
        Play.Until(() => soldier.transform.position.z <= 140);
        Assert.Equal("walkloop", Engine.Playing(soldier));
        hero.transform.position = new Vector3(0, 0, 100);
        Play.Until(() => Distance(soldier) <= 20);
        Play.Until(() => Engine.Playing(soldier) == "shiftrightloop");
        Vector3 before = soldier.transform.position;
        Play.Frames(5);
        // Circling: it moves over five frames yet stays 19 to 20.5 from the hero.
        Assert.False(before == soldier.transform.position);
        Assert.InRange(Distance(soldier), 19, 20.5);

        Play.Until(() => Engine.Playing(soldier) == "attackhit");
        Play.Until(() => Engine.Playing(soldier) == "attackfinish");
        // One enemy attack costs the hero 10 of 100.
        Assert.Equal(90f, hud.curHP);
        hero.transform.position = soldier.transform.position + new Vector3(0, 0, 15);
        Play.Until(() => Engine.Playing(soldier) == "shiftrightloop", 300);

        Play.Until(() => Engine.Playing(hero) == "idle");
        // With three of the four first-wave enemies destroyed, the spawner's counter reads 1.
        Assert.Equal(1, Count());
        Combo(soldier, 3);
        Play.Until(() => Engine.Playing(soldier) == "deathstart");
        Assert.Equal(0, Play.Get<int>(soldier.GetComponent<Humanoid1AI>(), "health"));
        // Two hundred waits let the death play out; Run returns what the removal prints to
        // standard output.
        string printed = Play.Run("wait 200");
        Assert.False(soldier);
        Assert.Contains("Object destroyed", printed);
    }

    [Fact]
    public void FootSoldierFlinchesOnEachComboStepThatCatchesIt()
    {
        GameObject soldier = Battle("foot_soldier");
        Combo(soldier, 2);
        Play.Until(() => Engine.Playing(hero) == "attack2finish");
        // Two caught steps leave 1, against 0 after three, so each step takes one.
        Assert.Equal(1, Play.Get<int>(soldier.GetComponent<Humanoid1AI>(), "health"));
        Assert.Equal("flinchfront", Engine.Playing(soldier));
    }

    // A flinch clip shorter than the hero's strike doesn't shield the enemy from the next strike.
    [Fact]
    public void EachStrikeHitsAgainAfterAShortFlinch()
    {
        GameObject soldier = Battle("foot_soldier");
        soldier.animation["flinchfront"].speed = 4;
        Strike(soldier);
        Strike(soldier);
        // Two strikes leave 1, as two combo steps do, so neither strike was lost to the flinch.
        Assert.Equal(1, Play.Get<int>(soldier.GetComponent<Humanoid1AI>(), "health"));

        GameObject drone = Battle("enemy_drone_1");
        Play.Until(() => drone.transform.position.y <= 0.4f);
        drone.animation["flinch"].speed = 4;
        Strike(drone);
        Strike(drone);
        Play.Until(() => !drone);
    }

    // A single strike, with the enemy standing still just out of its own attack range.
    static void Strike(GameObject enemy)
    {
        enemy.GetComponent<Unit>().speed = 0;
        // 3 across and 5 ahead is about 5.83 from the hero.
        enemy.transform.position = hero.transform.position + new Vector3(3, 0, 5);
        Play.Run("press Fire1");
        Play.Until(() => Engine.Playing(hero) == "idle");
    }

    [Fact]
    public void DroneLandsKeepsOffAttacksOnceAndDiesOnTheSecondHit()
    {
        GameObject drone = Battle("enemy_drone_1");
        var thruster = drone.GetComponent<EnemyDrone1>().thruster1;
        Assert.Same(drone.transform, thruster.transform.parent);
        Play.Until(() => drone.transform.position.y <= 0.4f);
        Play.Frames(1);
        // The thruster, a child of the drone, goes inactive the frame after landing.
        Assert.False(thruster.activeSelf);

        hero.transform.position = drone.transform.position + new Vector3(0, 0, 10);
        Play.Frames(1);
        // The drone backs off past 20 before it attacks.
        Play.Until(() => Distance(drone) > 20);
        Play.Until(() => Engine.Playing(drone) == "attackhit");
        Play.Until(() => Engine.Playing(drone) == "attackend");
        Assert.Equal(90f, hud.curHP);

        Play.Until(() => Engine.Playing(hero) == "idle");
        Combo(drone, 2);
        Play.Until(() => Engine.Playing(drone) == "death");
        Play.Until(() => !drone);
        Assert.Equal(0, Count());
    }

    [Fact]
    public void DroneCannotBeHitWhileDescending()
    {
        GameObject drone = Battle("enemy_drone_1");
        // With speed 0 the drone stays 30 up, where all three steps must miss and its health stays
        // 2.
        drone.GetComponent<EnemyDrone1>().speed = 0;
        Combo(drone, 3, 30);
        Play.Until(() => Engine.Playing(hero) == "attack3finish");
        Assert.Equal(2, Play.Get<int>(drone.GetComponent<EnemyDrone1>(), "health"));
    }

    [Fact]
    public void WavesComeWhenNoEnemyIsLeftAndNoneAfterTheLast()
    {
        TextWriter before = Console.Error;
        var errors = new StringWriter();
        // Standard error is captured so any error a wave logs fails the test; finally restores it
        // even when an assert throws.
        Console.SetError(errors);
        try
        {
            Play.Begin(1);
            // Each pair gives the soldiers, then the drones, of one wave, in wave order.
            foreach (int[] wave in new[] { new[] { 2, 2 }, new[] { 4, 4 }, new[] { 6, 8 }, new[] { 12, 8 } })
            {
                Play.Frames(2);
                List<GameObject> enemies = Enemies();
                Assert.Equal(wave[0], enemies.FindAll(e => e.GetComponent<Humanoid1AI>() != null).Count);
                Assert.Equal(wave[1], enemies.FindAll(e => e.GetComponent<EnemyDrone1>() != null).Count);
                Assert.Equal(enemies.Count, Count());
                Play.Frames(20);
                // No new enemy may arrive in 20 frames while the wave lives.
                Assert.Equal(enemies.Count, Enemies().Count);
                foreach (GameObject e in enemies) UnityEngine.Object.Destroy(e);
                // The next wave must appear within this frame and the two at the loop's top.
                Play.Frames(1);
            }
            Play.Frames(20);
            Assert.Empty(Enemies());
        }
        finally
        {
            Console.SetError(before);
        }
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void MolginarReplacesWhatEntersItsTriggerWithAPairAtTheFarEnd()
    {
        Play.Begin(1);
        Play.Frames(2);
        List<GameObject> marching = Engine.objects.FindAll(o => o.name == "marching_soldier(Clone)");
        Assert.Equal(38, marching.Count);
        // Pairs stand 10 apart from z -260, even indexes at x 5 and odd at x -5, so index 37 is at
        // (-5, 0, -80).
        for (int i = 0; i < 38; i++)
            Assert.True(marching[i].transform.position == new Vector3(i % 2 == 0 ? 5 : -5, 0, -260 + 10 * (i / 2)));
        // The 4 is the first wave's 2 soldiers and 2 drones.
        Assert.Equal(4, Count());

        GameObject soldier = Enemies()[0];
        soldier.transform.position = new Vector3(0, 0, -60);
        // At z -60 the enemy is inside the trigger, which must remove it within one frame.
        Play.Frames(1);
        Assert.False(soldier);
        marching = Engine.objects.FindAll(o => o.name == "marching_soldier(Clone)");
        Assert.Equal(40, marching.Count);
        // The new pair is appended, so index 39 is its x -5 soldier at the z -260 end.
        Assert.True(marching[39].transform.position == new Vector3(-5, 0, -260));
        Assert.Equal(3, Count());
    }
}
