/*
 * Checks the HUD through what the engine records as drawn: each item's label and rectangle tell
 * which bars, skills and covers are on screen, how wide and where. Battle starts level 1 and runs
 * one frame so there is a drawing to read, and a skill counts as greyed when a grayscale item
 * shares its x.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HudTests
{
    static HealthBar hud;

    static void Battle()
    {
        Play.Begin(1);
        Play.Frames(1);
        hud = Play.Find("GUI").GetComponent<HealthBar>();
    }

    static Drawn Texture(string name)
    {
        return Engine.drawn.Find(d => d.label == name);
    }

    // The skills whose slot the grey cover lies on.
    static string Greyed()
    {
        var skills = new List<string>();
        foreach (string skill in new[] { "skill1", "skill2", "skill3", "skill4" })
            if (Engine.drawn.Exists(d => d.label == "grayscale" && d.rect.x == Texture(skill).rect.x)) skills.Add(skill);
        return string.Join(" ", skills);
    }

    [Fact]
    public void HudDrawsTheBarsByTheirValuesAndPausesOnEscape()
    {
        Battle();
        // Full health fills 350; losing 10 of 100 leaves 315.
        Assert.Equal(350f, Texture("healthFill").rect.width);
        hud.adjustHealth(-10);
        hud.adjustMana(50);
        hud.adjustOver(100);
        Play.Frames(1);
        Assert.Equal(315f, Texture("healthFill").rect.width);
        Assert.Equal(137.5f, Texture("manaFill").rect.width);
        Assert.Equal(586f, Texture("overFill").rect.width);
        Assert.True(hud.overdrive);
        // Overdrive turns on, which happens only with the bar full.
        Assert.Equal("skill4", Greyed());

        Play.Run("press escape");
        // Paused, only the grey cover and the quoted word Paused are drawn.
        Assert.Equal(new[] { "grayscale", "\"Paused\"" }, Engine.drawn.ConvertAll(d => d.label));
        float time = Time.time;
        Vector3 boss = Play.Find("Lvl1Boss").transform.position;
        Play.Frames(10);
        // Game time stands still and the boss stays put while paused.
        Assert.Equal(time, Time.time);
        Assert.True(boss == Play.Find("Lvl1Boss").transform.position);

        Play.Run("click 512 384", "wait");
        Assert.True(Time.time > time);
        // Texture gives null when no healthFill is drawn, so reading label then throws and fails
        // the test.
        Assert.NotNull(Texture("healthFill").label);
        Play.Run("press escape", "press escape", "wait");
        // Escape twice pauses then resumes, leaving time at normal speed.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AdjustersClampAndOverdriveIsSetOnlyAtFull()
    {
        Battle();
        hud.adjustHealth(50);
        Assert.Equal(100f, hud.curHP);
        hud.adjustHealth(-500);
        Assert.Equal(0f, hud.curHP);
        hud.adjustMana(-5);
        Assert.Equal(0f, hud.curMana);
        hud.adjustMana(500);
        Assert.Equal(100f, hud.curMana);
        hud.adjustOver(99);
        // Overdrive stays off short of full and clears again once the bar empties.
        Assert.False(hud.overdrive);
        hud.adjustOver(500);
        Assert.Equal(100f, hud.curOver);
        Assert.True(hud.overdrive);
        hud.adjustOver(-200);
        Assert.Equal(0f, hud.curOver);
        Assert.False(hud.overdrive);
    }

    [Fact]
    public void EachSkillIsDrawnInItsSlotAndGreyedBelowItsMana()
    {
        Battle();
        hud.adjustMana(39);
        Play.Frames(1);
        Assert.Equal("skill1 skill4", Greyed());
        // Slots are 124 apart, counted from skill1's x.
        Assert.Equal(new[] { 124f, 248f, 372f }, System.Array.ConvertAll(new[] { "skill2", "skill3", "skill4" }, s => Texture(s).rect.x - Texture("skill1").rect.x));
        hud.adjustMana(1);
        Play.Frames(1);
        // A single extra point is enough to ungrey skill1.
        Assert.Equal("skill4", Greyed());
        hud.adjustMana(40);
        Play.Frames(1);
        Assert.Equal("", Greyed());
        hud.adjustMana(-76);
        Play.Frames(1);
        Assert.Equal("skill1 skill2 skill3 skill4", Greyed());
    }

    [Fact]
    public void IntroMusicPlaysThenTheLevelMusicOnce()
    {
        Battle();
        AudioSource intro = Play.Find("Music").audio, level = Play.Find("Level Music").audio;
        Assert.True(intro.isPlaying);
        Assert.False(level.isPlaying);
        Play.Until(() => !intro.isPlaying);
        // Level music starts the frame after the intro ends.
        Play.Frames(1);
        Assert.True(level.isPlaying);
        Play.Until(() => !level.isPlaying);
        Play.Frames(200);
        // Neither track restarts in the 200 frames after.
        Assert.False(level.isPlaying || intro.isPlaying);
    }
}
