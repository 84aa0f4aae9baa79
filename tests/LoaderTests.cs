/*
 * Drives the loader scene through Play and checks three paths: a first launch sets the Demo pref
 * and reaches scene 3 while the slider fills, a finished demo reaches scene 1, and Escape quits.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoaderTests
{
    [Fact]
    public void FirstLaunchSetsDemoAndLoadsTheDemoWhileTheSliderFills()
    {
        // With no arguments Start still writes an empty prefs file, so Demo begins unset.
        Play.Start();
        Play.Run("frames 2");
        Assert.Equal("yes", PlayerPrefs.GetString("Demo"));
        float early = Play.Get<Image>("slider").fillAmount;
        Play.Run("frames 4");
        Assert.True(Play.Get<Image>("slider").fillAmount > early);
        Play.Run("frames 20");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void DemoDoneLoadsTheMainMenu()
    {
        Play.Start("string Demo no");
        Play.Run("frames 20");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void EscapeQuits()
    {
        Play.Start();
        // Escape on the first frame quits before the loader leaves scene 0.
        string output = Play.Run("frames 1", "key Escape", "frames 30");
        Assert.True(Engine.quit);
        Assert.Contains("Application.Quit", output);
        Assert.Equal(0, Application.loadedLevel);
    }
}
