using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ManagerTests : HostTest
{
    [Fact]
    public void OneManagerSurvivesLoadsAndDrivesTimeScale()
    {
        Engine.Open("Stage00");
        GManager first = Manager();
        GManager second = null;
        SceneManager.sceneLoaded += (s, m) => second = Manager();
        Engine.Step();
        SceneManager.LoadScene("Stage01 1");
        Engine.Frames(2);

        Assert.Same(first, GManager.instance);
        Assert.True(first != null);
        Assert.True(second == null);
        first.gameSpeed = 1.5f;
        Engine.Step();
        Assert.Equal(1.5f, Time.timeScale);
    }
}
