/*
 * Checks that GManager stays a single instance across scene loads, that its gameSpeed drives
 * Time.timeScale outside Title, and that its sounds play only once the manager has stepped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ManagerTests : HostTest
{
    [Fact]
    public void OneManagerSurvivesLoadsAndDrivesTimeScale()
    {
        Engine.Open("Stage00");
        GManager first = Scenes.Manager();
        GManager second = null;
        // The handler makes a second manager on every load, and the assertions expect that one to
        // be gone and the first to remain as instance.
        SceneManager.sceneLoaded += (s, m) => second = Scenes.Manager();
        Engine.Step();
        SceneManager.LoadScene("Stage01 1");
        Engine.Frames(2);

        Assert.Same(first, GManager.instance);
        Assert.True(first != null);
        Assert.True(second == null);
        first.gameSpeed = 1.5f;
        Engine.Step();
        Assert.Equal(1.5f, Time.timeScale);
        Assert.Equal(1.5f, first.stoptime);
    }

    [Fact]
    public void SoundsNeedTheAudioSourceAndTimeYieldsToFadeAndPause()
    {
        Engine.Open("Title");
        GManager gm = Scenes.Manager();
        gm.PlaySE(gm.selectSE);
        Engine.Step();
        Assert.Empty(Played());
        gm.PlaySE(gm.selectSE);
        gm.RandomYarareSE(gm.yarare1SE, gm.yarare2SE);
        Assert.Equal("selectSE", Played()[0]);
        Assert.Contains(Played()[1], new[] { "yarare1SE", "yarare2SE" });

        gm.gameSpeed = 2;
        Engine.Step();
        // In Title, speed 2 is not copied into stoptime. While fadeStop or stop is set, the
        // manager leaves timeScale at 0.5.
        Assert.Equal(0, gm.stoptime); // not recorded in Title
        SceneFader.fadeStop = true;
        Time.timeScale = 0.5f;
        Engine.Step();
        Assert.Equal(0.5f, Time.timeScale);
        SceneFader.fadeStop = false;
        PauseMenuu.stop = true;
        Engine.Step();
        Assert.Equal(0.5f, Time.timeScale);
    }
}
