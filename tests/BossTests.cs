/*
 * Drives level 1's boss through its landing, walk and attack stages and checks the clips it plays,
 * where it moves, what it spawns and what it takes off the hero's health bar. Battle must run
 * first in each test, since it fills the static fields every other helper reads. Stages are picked
 * by writing the boss's hp field directly, and Certain rigs an attack's roll through reflection,
 * so an attack can be forced at once instead of waited for.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BossTests
{
    static GameObject hero, boss;
    static Lvl1Boss script;
    static HealthBar hud;

    // Level 1 without the enemy waves; the boss landed unless asked not to be.
    static void Battle(bool land = true)
    {
        Play.Begin(1);
        // Switched off before any frame runs, so no wave joins the fight and only the boss acts.
        Play.Find("EnemySpawn").SetActive(false);
        Play.Frames(1);
        hero = Play.Find("character_hero");
        boss = Play.Find("Lvl1Boss");
        script = boss.GetComponent<Lvl1Boss>();
        hud = Play.Find("GUI").GetComponent<HealthBar>();
        // That first explosion clone is the landing one; later explosion counts subtract one for
        // it.
        if (land) Play.Until(() => Play.Find("explosion(Clone)") != null);
    }

    // Keeps the boss that far from the hero until it plays the clip.
    static void Keep(float distance, string clip)
    {
        Play.Until(() =>
        {
            // Only z is forced, with x at 0 and the current height kept; it is reapplied every
            // frame so the boss's own walking can't change the range.
            boss.transform.position = new Vector3(0, boss.transform.position.y, distance);
            return Engine.Playing(boss) == clip;
        });
    }

    // The boss's roll for that attack comes up every time.
    static void Certain(string chance)
    {
        // Writing the roll back matters if it is a value type, since Get then returns a boxed
        // copy.
        object roll = Play.Get<object>(script, chance);
        Play.Set(roll, "range", 1f);
        Play.Set(roll, "check", 0);
        Play.Set(script, chance, roll);
    }

    // With that attack's roll certain, a walking boss 8 from the hero starts the attack and keeps
    // playing it instead of going idle in melee range.
    static void StartsWithinMeleeRange(string chance, string clip)
    {
        Certain(chance);
        boss.transform.position = hero.transform.position + new Vector3(0, 0, 8);
        Play.Frames(2);
        Assert.Equal(clip, Engine.Playing(boss));
    }

    static List<GameObject> Clones(string name)
    {
        // Spawned copies carry the (Clone) suffix, so this finds every live copy of that prefab.
        return Engine.objects.FindAll(o => o.name == name + "(Clone)");
    }

    [Fact]
    public void BossDropsLandsWithAnExplosionWalksAtTheHeroAndSwipesIt()
    {
        Battle(false);
        Assert.Equal(200f, boss.transform.position.y);
        Play.Until(() => Play.Find("explosion(Clone)") != null);
        Assert.Equal(0f, boss.transform.position.y);
        Assert.InRange(Time.time, 1.3f, 1.45f);
        Assert.True(Play.Find("explosion(Clone)").transform.position == boss.transform.position);

        // After two settling frames, ten more must carry the boss 1.4 units toward -z, to one
        // decimal.
        Play.Frames(2);
        float z = boss.transform.position.z;
        Play.Frames(10);
        Assert.Equal(1.4f, z - boss.transform.position.z, 1);
        Assert.Equal("walkloop", Engine.Playing(boss));

        Play.Until(() => Engine.Playing(boss) == "idle");
        // In the boss's own frame this is 6 ahead and 2 to its right, so the right-hand swipe is
        // expected.
        hero.transform.position = boss.transform.position + boss.transform.TransformDirection(new Vector3(2, 0, 6));
        Play.Until(() => Engine.Playing(boss) == "Rightswipefire");
        Play.Until(() => hud.curHP < 100, 5);
    }

    [Fact]
    public void StageOneFlamesNearAndBarragesFourMarkersRoundAFarHero()
    {
        Battle();
        // Held at 15 the boss must pick the flame; up to 400 frames cover the whole sequence
        // before it walks again.
        Keep(15, "flamestart");
        Play.Until(() => Engine.Playing(boss) == "walkloop", 400);

        Keep(60, "arcbarrageaim");
        float start = Time.time;
        var markers = new Dictionary<GameObject, float>();
        Play.Until(() =>
        {
            foreach (GameObject m in Clones("arc_barrage_marker")) if (!markers.ContainsKey(m)) markers[m] = Time.time - start;
            return Engine.Playing(boss) == "walkloop";
        });
        // Times count from when aiming was first seen and round to tenths, so 4.04 s reads 4.0;
        // the markers must come half a second apart from 4 s.
        Assert.Equal(new[] { 4.0f, 4.5f, 5.0f, 5.5f }, new List<float>(markers.Values).ConvertAll(t => (float)System.Math.Round(t * 10) / 10));
        foreach (GameObject m in markers.Keys)
        {
            Assert.InRange(m.transform.position.x - hero.transform.position.x, -20, 20);
            Assert.InRange(m.transform.position.z - hero.transform.position.z, -20, 20);
        }

        StartsWithinMeleeRange("flamethrowChance", "flamestart");
    }

    [Fact]
    public void EachHpBandRunsItsStage()
    {
        Battle();
        // At 25000 the boss must sit in disableloop without moving for 200 frames.
        Play.Set(script, "hp", 25000);
        Vector3 p = boss.transform.position;
        Play.Frames(200);
        Assert.Equal("disableloop", Engine.Playing(boss));
        Assert.True(p == boss.transform.position);

        Play.Set(script, "hp", 20000);
        Keep(25, "jumpbackstart");
        p = boss.transform.position;
        Play.Until(() => Engine.Playing(boss) == "jumpbackdown");
        Assert.Equal(20f, (boss.transform.position - p).magnitude, 0);
        Play.Until(() => Engine.Playing(boss) == "walkloop", 2000);
        // Less the landing explosion, this stage must leave three explosions and bullets between
        // them.
        Assert.Equal(3, Clones("explosion").Count + Clones("boss_bullet").Count - 1);
        Keep(50, "frontbarrageaim");
        Vector3 toHero = hero.transform.position - boss.transform.position;
        // The angle is taken on the ground plane, ignoring height, and must round to 0 degrees.
        Assert.Equal(0f, Vector3.Angle(boss.transform.forward, new Vector3(toHero.x, 0, toHero.z)), 0);
        Play.Until(() => Engine.Playing(boss) == "walkloop", 400);
        StartsWithinMeleeRange("jumpBackChance", "jumpbackstart");

        Play.Set(script, "hp", 0);
        Play.Frames(1);
        Assert.Equal("death", Engine.Playing(boss));
    }

    [Fact]
    public void SwipePicksTheHerosSide()
    {
        Battle();
        // hp 25000 keeps the boss from walking while the side is checked.
        Play.Set(script, "hp", 25000);
        Play.Frames(1);
        // With identity rotation local x is world x, so hero x of -3 and 3 are its left and right.
        boss.transform.rotation = Quaternion.identity;
        hero.transform.position = boss.transform.position + new Vector3(-3, 0, 5);
        script.swipe_attack_start();
        Assert.Equal("leftswipeaim", Engine.Playing(boss));
        hero.transform.position = boss.transform.position + new Vector3(3, 0, 5);
        script.swipe_attack_start();
        Assert.Equal("Rightswipeaim", Engine.Playing(boss));
    }

    [Fact]
    public void ASwipeStartedWithTheHeroBesideTheBossPlaysOut()
    {
        Battle();
        Play.Until(() => Engine.Playing(boss) == "idle");
        Certain("meleeSwipeChance");
        hero.transform.position = boss.transform.position + boss.transform.TransformDirection(new Vector3(6, 0, 3));
        Play.Frames(2);
        Assert.Equal("Rightswipeaim", Engine.Playing(boss));
        Play.Until(() => hud.curHP < 100);
    }

    [Fact]
    public void EachComboStepThatCatchesTheBossTakes100HpOnce()
    {
        Battle();
        Play.Set(script, "hp", 25000);
        boss.transform.position = hero.transform.position + new Vector3(1, 0, 4);
        Play.Run("press Fire1", "wait 5", "press Fire1");
        Play.Until(() => Engine.Playing(hero) == "attack2finish");
        // Two caught steps at 100 each take 25000 to 24800; a step counted twice would show less.
        Assert.Equal(24800, Play.Get<int>(script, "hp"));
    }

    [Fact]
    public void BarrageMarkerShrinksAndExplodesHittingAHeroWithinFive()
    {
        Battle();
        // The near marker, 3 across and 1 up, is about 3.16 from the hero; the far one, 4.9 back
        // and 1 up, is about 5.001.
        var marker = (GameObject)Object.Instantiate(script.arcBarrageMarker, hero.transform.position + new Vector3(3, 1, 0), Quaternion.identity);
        var far = (GameObject)Object.Instantiate(script.arcBarrageMarker, hero.transform.position + new Vector3(0, 1, -4.9f), Quaternion.identity);
        Play.Frames(101);
        Assert.Equal(2f, marker.transform.Find("markerChild").localScale.x, 1);
        Play.Until(() => !marker);
        Assert.InRange(Time.time, 5.3f, 5.5f);
        Play.Frames(1);
        Assert.False(far);
        Assert.Equal(90f, hud.curHP);
        Assert.Contains(Clones("explosion"), e => e.transform.position == hero.transform.position + new Vector3(3, 1, 0));
    }

    [Fact]
    public void BulletFliesForwardHitsAHeroWithinOneAndAHalfOrExplodesBelowTheGround()
    {
        Battle();
        Object.Destroy(boss);
        hero.transform.position = new Vector3(5, 0, -40);
        Quaternion back = Quaternion.LookRotation(new Vector3(0, 0, -1));
        var bullet = (GameObject)Object.Instantiate(script.aimFireProjectile, Vector3.zero, back);
        var miss = (GameObject)Object.Instantiate(script.aimFireProjectile, new Vector3(30, 0, 0), back);
        Play.Frames(1);
        Assert.True(bullet.transform.position == new Vector3(5, 6 - 0.067f, -8.2f));
        Play.Until(() => !bullet, 50);
        Play.Frames(1);
        Assert.Equal(90f, hud.curHP);
        Play.Until(() => !miss, 100);
        Assert.Equal(90f, hud.curHP);
        // Besides the landing explosion there are two, one for each bullet.
        Assert.Equal(2, Clones("explosion").Count - 1);
    }
}
