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

    static bool Greyed()
    {
        return Engine.drawn.Exists(d => d.label == "grayscale");
    }

    [Fact]
    public void HudDrawsTheBarsByTheirValuesAndPausesOnEscape()
    {
        Battle();
        Assert.Equal(350f, Texture("healthFill").rect.width);
        hud.adjustHealth(-10);
        hud.adjustMana(50);
        hud.adjustOver(100);
        Play.Frames(1);
        Assert.Equal(315f, Texture("healthFill").rect.width);
        Assert.Equal(137.5f, Texture("manaFill").rect.width);
        Assert.Equal(586f, Texture("overFill").rect.width);
        Assert.True(hud.overdrive);
        Assert.False(Greyed());

        Play.Run("press escape");
        Assert.Equal(new[] { "grayscale", "\"Paused\"" }, Engine.drawn.ConvertAll(d => d.label));
        float time = Time.time;
        Vector3 boss = Play.Find("Lvl1Boss").transform.position;
        Play.Frames(10);
        Assert.Equal(time, Time.time);
        Assert.True(boss == Play.Find("Lvl1Boss").transform.position);

        Play.Run("click 512 384", "wait");
        Assert.True(Time.time > time);
        Assert.NotNull(Texture("healthFill").label);
        Play.Run("press escape", "press escape", "wait");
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
        Assert.False(hud.overdrive);
        hud.adjustOver(500);
        Assert.Equal(100f, hud.curOver);
        Assert.True(hud.overdrive);
        hud.adjustOver(-200);
        Assert.Equal(0f, hud.curOver);
        Assert.False(hud.overdrive);
    }

    [Fact]
    public void SkillOneIsGreyedBelowFortyMana()
    {
        Battle();
        hud.adjustMana(39);
        Play.Frames(1);
        Assert.True(Greyed());
        Assert.True(Texture("grayscale").rect.x == Texture("skill1").rect.x);
        hud.adjustMana(1);
        Play.Frames(1);
        Assert.False(Greyed());
    }

    [Fact]
    public void IntroMusicPlaysThenTheLevelMusicOnce()
    {
        Battle();
        AudioSource intro = Play.Find("Music").audio, level = Play.Find("Level Music").audio;
        Assert.True(intro.isPlaying);
        Assert.False(level.isPlaying);
        Play.Until(() => !intro.isPlaying);
        Play.Frames(1);
        Assert.True(level.isPlaying);
        Play.Until(() => !level.isPlaying);
        Play.Frames(200);
        Assert.False(level.isPlaying || intro.isPlaying);
    }
}
