/*
 * Exercises what moves the game between scenes and ends a stage: SceneFader and FadeController
 * fades, the pause menu, Restart's keys, the GoHome and GoStage exits, StageClear, Score, and the
 * high-score and ending screens. Each test builds its objects with HostTest's Add and the Scenes
 * helpers. It advances the engine with Step, Frames, Seconds or Press. It then asserts on the
 * active scene, Time.timeScale, GManager fields and PlayerPrefs. Pause and Key open a scene before
 * building its contents, and Walker gives the exits a moving body to touch.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlowTests : HostTest
{
    [Fact]
    public void FaderFadesInThenHoldsTimeWhileFadingOutAndLoads()
    {
        GManager gm = Scenes.Manager();
        SceneFader fader = Scenes.Fader();
        // One step starts the fader with its image nearly opaque, and 17 more frames take the
        // alpha to zero or below.
        Engine.Step();
        Assert.True(fader.img.color.a > 0.9f);
        Engine.Frames(17);
        Assert.True(fader.img.color.a <= 0);

        // Speed 1.5 is set before the fade, so the test shows two things: the fade-out freezes
        // time (timeScale 0 after 2 frames), and the manager still reports 1.5 once Stage00 has
        // loaded.
        gm.gameSpeed = 1.5f;
        fader.FadeTo("Stage00");
        Engine.Frames(2);
        Assert.Equal(0, Time.timeScale);
        Engine.Frames(14);
        // The load lands between frames 16 and 18 of the fade-out, because the active scene name
        // is still empty after 16 frames and is Stage00 after 18.
        Assert.Equal("", Active);
        Engine.Frames(2);
        Assert.Equal("Stage00", Active);
        Assert.Equal(1.5f, gm.gameSpeed);
    }

    [Fact]
    public void FadeRatesDifferByKind()
    {
        Scenes.Manager();
        Engine.Step();
        // FadeToBoss is the slow fade, with no load after 160 frames and Ending by 170. FadeToEnd,
        // started from there, reaches Title within 26 frames.
        Scenes.Fader().FadeToBoss("Ending");
        Engine.Frames(160);
        Assert.Equal("", Active);
        Engine.Frames(10);
        Assert.Equal("Ending", Active);
        Scenes.Fader().FadeToEnd("Title");
        Engine.Frames(26);
        Assert.Equal("Title", Active);
    }

    [Fact]
    public void FadeControllerFadesAlphaAndDisablesWhenClear()
    {
        var image = Add<Image>("Fade");
        image.color = new Color(0, 0, 0, 1);
        var fade = image.gameObject.AddComponent<FadeController>();
        fade.isFadeIn = true;
        // Half a second of fade-in takes alpha from 1 to about 0.5, so the whole fade lasts about
        // a second, and by 1.1 s the image is switched off. Setting isFadeOut turns it back on,
        // and 0.3 s brings alpha to about 0.3.
        Engine.Seconds(0.5f);
        Assert.InRange(image.color.a, 0.45f, 0.55f);
        Engine.Seconds(0.6f);
        Assert.False(image.enabled);
        fade.isFadeOut = true;
        Engine.Seconds(0.3f);
        Assert.True(image.enabled);
        Assert.InRange(image.color.a, 0.2f, 0.4f);
    }

    /// <summary>
    /// Opens and builds Stage00, then waits two frames before the PauseMenu object is looked up by
    /// name.
    /// </summary>
    PauseMenuu Pause()
    {
        Engine.Open("Stage00");
        Scenes.Build("Stage00");
        Engine.Frames(2);
        return GameObject.Find("PauseMenu").GetComponent<PauseMenuu>();
    }

    [Fact]
    public void PauseStopsTimeAndPicksResumeOrRetry()
    {
        PauseMenuu pause = Pause();
        Press("escape");
        Assert.True(pause.pauseMenuUI.activeSelf);
        Engine.Step();
        Assert.Equal(0, Time.timeScale);
        Transform cursor = GameObject.Find("PauseCursor").transform;
        // The cursor starts at y 3 and each row down lowers it by 1.5. Down, down, up leaves
        // countY at 1, and one more up returns to the top row before z resumes.
        Assert.Equal(3, cursor.position.y);
        Press("down");
        Assert.Equal(1.5f, cursor.position.y);
        Press("down"); Press("up");
        Assert.Equal(1, pause.countY);
        Press("up");
        Press("z");
        Assert.False(pause.pauseMenuUI.activeSelf);
        Engine.Frames(2);
        Assert.Equal(1, Time.timeScale);

        // After q, down and space pick the second row, Stage00 is reloaded within 20 frames and
        // the old menu object is gone.
        Press("q");
        Press("down");
        Press("space");
        Engine.Frames(20);
        Assert.Equal("Stage00", Active);
        Assert.True(pause == null);
    }

    [Fact]
    public void PauseClosesOnEscapeAndButtonsFade()
    {
        PauseMenuu pause = Pause();
        // Here return opens the menu and backspace closes it, leaving gameSpeed at 1. Title() is
        // then called directly and loads Title within 20 frames.
        Press("return");
        Engine.Step();
        Press("backspace");
        Assert.False(pause.pauseMenuUI.activeSelf);
        Assert.Equal(1, GManager.instance.gameSpeed);
        pause.Title();
        Engine.Frames(20);
        Assert.Equal("Title", Active);
    }

    [Fact]
    public void RestartKeysSetSpeedVoiceAndReload()
    {
        Engine.Open("Stage00");
        GManager gm = Scenes.Manager();
        var restart = Add<Restart>("Restart");
        Engine.Step();
        // f2 sets gameSpeed to 1.5. t stores VOICE 2 while the static voice stays 1, and two y
        // presses bring voice to 0.
        Press("f2");
        Assert.Equal(1.5f, gm.gameSpeed);
        Press("t");
        Assert.Equal(2, PlayerPrefs.GetInt("VOICE"));
        Assert.Equal(1, Restart.voice);
        Press("y"); Press("y"); Engine.Step();
        Assert.Equal(0, Restart.voice);
        // f12 with hujimi at 5 leaves it at 1 and writes ScreenShot.png to the working directory.
        Restart.hujimi = 5;
        Press("f12");
        Assert.Equal(1, Restart.hujimi);
        Assert.True(File.Exists("ScreenShot.png"));
        // With time stopped and speed 0, f3 leaves gameSpeed at 0. r then reloads the scene, which
        // destroys the Restart component.
        Time.timeScale = 0;
        gm.gameSpeed = 0;
        Press("f3");
        Assert.Equal(0, gm.gameSpeed);
        gm.gameSpeed = 1;
        Engine.Step();
        Press("r");
        Assert.True(restart == null);
    }

    /// <summary>
    /// Builds a gravity-free body with a box collider that moves right at 5 units per second, so it
    /// reaches an exit block placed at x 2.
    /// </summary>
    static Rigidbody2D Walker(string tag, float x)
    {
        var rb = Add<Rigidbody2D>("Player", x, 0);
        rb.gameObject.tag = tag;
        rb.gravityScale = 0;
        rb.velocity = new Vector2(5, 0);
        rb.gameObject.AddComponent<BoxCollider2D>();
        return rb;
    }

    [Fact]
    public void GoHomeBanksTheScoreUnlocksAndFades()
    {
        GManager gm = Scenes.Manager();
        var home = Scenes.Block("Exit", 2, 0, 1, 2, true).gameObject.AddComponent<GoHome>();
        home.sceneFader = Scenes.Fader();
        Walker("Muteki", 0);
        Engine.Step();
        gm.score = 5;
        Score.scoreR = 30;
        // Within 20 frames the 30 pending scoreR points join the 5 banked ones (35) and scoreR is
        // cleared. In the same window LevelReached and stageCount both become 2, and the next 20
        // frames finish the fade to StageSelect.
        Engine.Frames(20);
        Assert.Equal(35, gm.score);
        Assert.Equal(0, Score.scoreR);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelReached"));
        Assert.Equal(2, gm.stageCount);
        Engine.Frames(20);
        Assert.Equal("StageSelect", Active);
    }

    [Fact]
    public void GoStageAddsScoreSetsLivesAndResetsHujimi()
    {
        GManager gm = Scenes.Manager();
        PlayerPrefs.SetInt("LevelReached", 3);
        var exit = Scenes.Block("Exit", 2, 0, 1, 2, true).gameObject.AddComponent<GoStage>();
        exit.sceneFader = Scenes.Fader();
        // The expected totals are 100 from addScore plus 10 pending from scoreR, giving a score of
        // 110, with LP set to lifePoint 6. HUJIMI is stored as 0 and the higher saved LevelReached
        // of 3 is left as it was.
        exit.addScore = 100;
        exit.lifePoint = 6;
        Walker("Player", 0);
        Restart.hujimi = 1;
        Engine.Step();
        Score.scoreR = 10;
        Engine.Frames(40);
        Assert.Equal(110, gm.score);
        Assert.Equal(6, gm.LP);
        Assert.Equal(0, PlayerPrefs.GetInt("HUJIMI", 9));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelReached"));
        Assert.Equal("Stage01 1", Active);
    }

    /// <summary>
    /// Opens the given scene and places a StageClear key at y 3 over a ground block whose top is at
    /// y 0. Its own transform serves as the ground check, with radius 0.6, so only the scene name
    /// differs between the two tests.
    /// </summary>
    static StageClear Key(string scene)
    {
        Engine.Open(scene);
        Scenes.Manager();
        Scenes.Fader();
        var key = Add<StageClear>("Key", 0, 3);
        key.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
        key.gameObject.AddComponent<BoxCollider2D>();
        key.groundCheck = key.transform;
        key.whatIsGround = Scenes.Mask("Ground");
        key.checkRadius = 0.6f;
        key.gra = 5;
        key.down = 1;
        key.clearNo = 2;
        key.goHome = "Ending";
        Scenes.Block("Ground", 0, -0.5f, 10, 1);
        Engine.Step();
        return key;
    }

    [Fact]
    public void StageClearFallsThenClearsOnceAndFades()
    {
        StageClear key = Key("Stage01 1");
        GManager gm = GManager.instance;
        Score.scoreR = 40;
        // The key holds y 3 for 0.9 s and is then falling at −5. On landing it clears: score 40,
        // stageClear[2] set, and StageCount and stageCount both 3. The score is still 40 after 0.6
        // s more, so the clear is not repeated.
        Engine.Seconds(0.9f);
        Assert.Equal(3, key.transform.position.y, 2);
        Engine.Seconds(0.3f);
        Assert.Equal(-5, key.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(40, gm.score);
        Assert.True(gm.stageClear[2]);
        Assert.Equal(3, PlayerPrefs.GetInt("StageCount"));
        Assert.Equal(3, gm.stageCount);
        Engine.Seconds(0.6f);
        Assert.Equal(40, gm.score);
        Assert.Equal("Ending", Active);
    }

    [Fact]
    public void StageClearTakesTheSlowFadeAfterTheLastBoss()
    {
        Key("Stage03 Boss");
        PlayerPrefs.SetInt("StageCount", 5);
        // In Stage03 Boss the fade is slower: the scene is unchanged at 3.5 s and Ending is active
        // by 4.5 s.
        Engine.Seconds(3.5f);
        Assert.Equal("Stage03 Boss", Active);
        Assert.Equal(5, PlayerPrefs.GetInt("StageCount")); // a replay keeps the later unlocks
        Engine.Seconds(1f);
        Assert.Equal("Ending", Active);
    }

    [Fact]
    public void ScoreShowsTheTotalAndRemovesItselfWithoutManager()
    {
        var lone = Add<TextMeshPro>("Lone");
        lone.text = "x";
        lone.gameObject.AddComponent<Score>();
        Engine.Step();
        // With no manager, Score logs exactly one NullReferenceException and removes only itself,
        // leaving the object and its text untouched.
        Assert.Null(lone.GetComponent<Score>());
        Assert.True(lone != null);
        Assert.Equal("x", lone.text);
        Assert.Single(Debug.log, l => l.StartsWith("Error: System.NullReferenceException"));

        GManager gm = Scenes.Manager();
        gm.score = 7;
        var text = Add<TextMeshPro>("Score");
        text.gameObject.AddComponent<Score>();
        Engine.Step();
        Assert.Equal("7", text.text);
        // The displayed text adds pending scoreR to the banked score, so 7 + 3 shows as 10.
        Score.scoreR = 3;
        Engine.Step();
        Assert.Equal("10", text.text);
    }

    [Fact]
    public void HighScoreAndEndingSaveANewBest()
    {
        GManager gm = Scenes.Manager();
        Engine.Step(); // the score is earned after the manager has started
        gm.score = 120;
        var high = Add<HighScore>("HighScore");
        high.scoreText = Add<TextMeshPro>("ScoreText");
        high.highscoreText = Add<TextMeshPro>("HighText");
        high.bestscore1 = Add<TextMeshPro>("Best1");
        high.bestscore2 = Add<TextMeshPro>("Best2");
        high.newRecord = new GameObject("NewRecord");
        high.newRecord.SetActive(false);
        PlayerPrefs.SetInt("BestScore", 100);
        var ending = Add<Ending>("Ending");
        ending.sceneFader = Scenes.Fader();
        ending.down = 1;
        // With score 120 over the stored best of 100, one step shows 120, hides bestscore1,
        // activates newRecord and saves 120 under both HIGHSCORE and BestScore.
        Engine.Step();
        Assert.False(high.bestscore1.enabled);
        Assert.Equal("120", high.scoreText.text);
        Assert.True(high.newRecord.activeSelf);
        Assert.Equal(120, PlayerPrefs.GetInt("HIGHSCORE"));
        Assert.Equal(120, PlayerPrefs.GetInt("BestScore"));

        // Holding z and then the mouse for 1.5 s does not leave the ending, but holding z again
        // reaches Title within 40 frames.
        Engine.Hold("z");
        Engine.Seconds(0.5f);
        Engine.Hold("mouse 0");
        Engine.Seconds(1f);
        Assert.Equal("", Active);
        Engine.Hold("z");
        Engine.Frames(40);
        Assert.Equal("Title", Active);
    }
}
