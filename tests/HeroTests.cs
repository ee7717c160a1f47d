/*
 * Checks the hero's walk, combo, dash, death and camera by feeding the program's input commands,
 * and does the same for a separate PlayerControls object built in one test. Battle restarts level
 * 1 without the boss and aims the camera at the origin before the first frame, giving
 * camera-relative movement a known heading.
 */
using UnityEngine;
using Xunit;

public class HeroTests
{
    static GameObject hero;

    // The boss is taken out, so that it doesn't reach the hero during the longer tests. The camera
    // looks down at the hero, as a third-person camera does.
    static void Battle()
    {
        Play.Begin(1);
        Object.Destroy(Play.Find("Lvl1Boss"));
        Play.Find("Main Camera").transform.LookAt(Vector3.zero);
        Play.Frames(1);
        hero = Play.Find("character_hero");
    }

    static string Clip()
    {
        return Engine.Playing(hero);
    }

    [Fact]
    public void HeroWalksRelativeToTheCameraAttacksAndFlinches()
    {
        Battle();
        Assert.Equal("idle", Clip());
        Play.Run("hold Vertical", "wait 51", "release Vertical");
        Assert.Equal(14f, hero.transform.position.z, 1);
        Play.Run("hold Horizontal", "wait 2", "release Horizontal");
        // Two frames of Horizontal alone turn the hero to face +x, to three decimals.
        Assert.Equal(1f, hero.transform.forward.x, 3);

        Play.Run("wait", "press Fire1");
        Assert.Equal("attack1start", Clip());

        hero.GetComponent<Player>().isHit = true;
        Play.Frames(1);
        Assert.Equal("flinchfront", Clip());
        // A hit takes 10 of 100 health, so the 350-wide fill shrinks to 315.
        Assert.Equal(315f, Engine.drawn.Find(d => d.label == "healthFill").rect.width);
    }

    [Fact]
    public void ComboAddsAStepOnlyWhileThePreviousStepPlaysUpToThree()
    {
        Battle();
        Play.Run("press Fire1", "wait 5", "press Fire1", "wait 5", "press Fire1");
        Play.Until(() => Clip() == "attack2start");
        Play.Run("press Fire1");
        Play.Until(() => Clip() == "attack3hit");
        Play.Until(() => Clip() == "attack3finish");
        Play.Until(() => Clip() == "idle");

        Play.Run("press Fire1");
        Play.Until(() => Clip() == "attack1finish");
    }

    [Fact]
    public void DashRunsAt80WhileDashstartPlaysAndWaitsOneSecondAfterwards()
    {
        Battle();
        Play.Run("hold Vertical", "hold LeftShift", "wait 2");
        Assert.Equal("dashstart", Clip());
        float z = hero.transform.position.z;
        Play.Frames(10);
        // 16 units in 10 frames at 80 a second makes each frame 0.02 seconds of game time.
        Assert.Equal(16f, hero.transform.position.z - z, 2);

        Play.Until(() => Clip() != "dashstart");
        float end = Time.time;
        Play.Until(() => Clip() == "dashstart", 100);
        // With the keys still held, the next dash may start only 1 to 1.1 seconds after the last
        // ended.
        Assert.InRange(Time.time - end, 1f, 1.1f);
    }

    [Fact]
    public void AtZeroHealthTheDeathClipsPlayAndTheEndingLoads()
    {
        Battle();
        var hud = Play.Find("GUI").GetComponent<HealthBar>();
        hud.curHP = 10;
        hero.GetComponent<Player>().isHit = true;
        Play.Frames(2);
        Assert.Equal(0f, hud.curHP);
        Assert.Equal("deathstart", Clip());
        Play.Until(() => Clip() == "deathloop");
        // The ending is level 2, which must load within 200 frames of the death loop starting.
        Play.Until(() => Engine.level == 2, 200);
    }

    [Fact]
    public void OtherControllerWalksAtMoveSpeedCombosAndDashes()
    {
        Battle();
        var other = new GameObject("other_hero");
        var controls = other.AddComponent<PlayerControls>();
        other.AddComponent<Animation>();
        // At 0.02 seconds a frame, 50 frames of held Vertical are one second, which must carry it
        // moveSpeed along z.
        Play.Run("wait", "hold Vertical", "wait 50", "release Vertical", "wait");
        Assert.Equal(controls.moveSpeed, other.transform.position.z, 1);

        Play.Run("press Fire1", "wait 5", "press Fire1");
        Play.Until(() => Engine.Playing(other) == "attack2start");
        Play.Run("press Fire1");
        Play.Until(() => Engine.Playing(other) == "attack3hit");
        Play.Until(() => Engine.Playing(other) == "idle");

        Play.Run("hold Vertical", "hold LeftShift", "wait");
        Assert.Equal("dashstart", Engine.Playing(other));
        float z = other.transform.position.z;
        Play.Frames(10);
        // Ten frames are 0.2 seconds, so the dash covers moveSpeed times dashValue times 0.2.
        Assert.Equal(controls.moveSpeed * controls.dashValue * 0.2f, other.transform.position.z - z, 2);
    }

    [Fact]
    public void CameraKeepsItsOffsetAndTurnsRoundTheHeroWithMouseX()
    {
        Battle();
        var camera = Play.Find("Main Camera");
        Play.Run("hold Vertical", "wait 20", "release Vertical");
        // Walking keeps the camera 5 up and 10 behind the hero along -z.
        Assert.True(camera.transform.position - hero.transform.position == new Vector3(0, 5, -10));
        Play.Run("hold Mouse X", "wait 50", "release Mouse X");
        // Fifty frames of Mouse X swing it a quarter turn round the hero, to 10 along -x at the
        // same height.
        Assert.True(camera.transform.position - hero.transform.position == new Vector3(-10, 5, 0));
    }
}
