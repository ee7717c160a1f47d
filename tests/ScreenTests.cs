/*
 * Checks the title, gear and ending screens through the Play harness, which starts a level,
 * advances frames and runs click and wait commands, then inspects the Engine's drawn items, level
 * and quit flag.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void TitleTurnsTheGearAndItsButtonsStartOptionsAndExit()
    {
        Play.Begin(0);
        Play.Frames(50);
        Drawn gear = Engine.drawn.Find(d => d.label == "gear");
        Assert.Equal(30f, gear.turned, 2);
        // The gear spins about its own centre, so the pivot is the rect's midpoint on each axis.
        Assert.Equal(gear.rect.x + gear.rect.width / 2, gear.pivot.x, 2);
        Assert.Equal(gear.rect.y + gear.rect.height / 2, gear.pivot.y, 2);
        Assert.Contains(Engine.drawn, d => d.label == "logo");

        Play.Run("click 500 580", "wait");
        Assert.Equal(new[] { "\"Go Back\"" }, Engine.drawn.ConvertAll(d => d.label));
        Play.Run("click 512 384", "wait");
        Assert.Contains(Engine.drawn, d => d.label == "\"Start\"");

        Play.Run("click 300 580", "wait");
        Assert.Equal(1, Engine.level);
        Assert.NotNull(Play.Find("character_hero"));

        // Restarts the title, since the start click moved play to level 1.
        Play.Begin(0);
        Assert.Contains("quit", Play.Run("click 700 580"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void GearAngleGoesBackToZeroAtAFullTurn()
    {
        Play.Begin(0);
        var title = Play.Find("Title").GetComponent<RotatingGear>();
        Play.Frames(1);
        Play.Set(title, "angle", 359.5f);
        Play.Frames(1);
        // The test expects exactly zero here, not the amount left over past 360.
        Assert.Equal(0f, Play.Get<float>(title, "angle"));
    }

    [Fact]
    public void EndingGoesBackToTheTitle()
    {
        Play.Begin(2);
        Play.Frames(1);
        Drawn button = Assert.Single(Engine.drawn);
        Assert.Equal("\"Back to Title\"", button.label);
        // Clicks one unit inside the button's corner, so the hit does not depend on its size.
        Play.Run("click " + (button.rect.x + 1) + " " + (button.rect.y + 1));
        Assert.Equal(0, Engine.level);
        Assert.NotNull(Play.Find("Title"));
    }
}
