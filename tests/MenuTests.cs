/*
 * Drives the title menu, the stage select and the level buttons with key presses. The tests assert
 * where the cursor sits, which sounds play and which scene loads. Scenes.Start builds the title,
 * and the stage select tests open StageSelect after it. Saved PlayerPrefs values set before Start
 * decide the starting row, which icons show and which buttons are enabled.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void TitleCursorMovesAndZFadesToTheChosenScene()
    {
        Scenes.Start();
        Engine.Step();
        var menu = GameObject.Find("Menu").GetComponent<Menu>();
        Assert.Equal(0, menu.countY);
        Press("down");
        Assert.Equal(1, menu.countY);
        Assert.Equal(1.5f, GameObject.Find("Cursor").transform.position.y);
        // z plays decisionSE after the selectSE from the down move, then fades to the second row's
        // scene, StageSelect.
        Press("z");
        Assert.Equal(new[] { "selectSE", "decisionSE" }, Played());
        Engine.Frames(20);
        Assert.Equal("StageSelect", Active);
    }

    [Fact]
    public void MenuKeepsItsRangeAndHandlesCheatsResetAndQuit()
    {
        PlayerPrefs.SetInt("LevelReached", 2);
        PlayerPrefs.SetInt("HIGHSCORE", 50);
        Scenes.Start();
        Engine.Step();
        var menu = GameObject.Find("Menu").GetComponent<Menu>();
        // With LevelReached saved, the menu starts on row 1. Up moves stop at 0 and down moves
        // stop at 2, so repeated presses never leave that range.
        Assert.Equal(1, menu.countY);
        Press("w"); Press("up");
        Assert.Equal(0, menu.countY);
        Press("s"); Press("down"); Press("down");
        Assert.Equal(2, menu.countY);
        // 7 sets LP to 10, and delete with d clears LevelReached, HIGHSCORE and stageCount
        // together, so their sum is 0.
        Press("7");
        Assert.Equal(10, GManager.instance.LP);
        GManager.instance.stageCount = 2;
        Press("delete", "d");
        Assert.Equal(0, PlayerPrefs.GetInt("LevelReached") + PlayerPrefs.GetInt("HIGHSCORE") + GManager.instance.stageCount);
        // Row 2 is the quit row, where space asks the application to quit.
        Engine.Hold("space");
        Engine.Step();
        Assert.False(Application.quitRequested); // Space confirms on release
        Engine.Hold();
        Engine.Step();
        Assert.True(Application.quitRequested);
        // NewtGame loads Stage00 within a single step, with no fade.
        menu.NewtGame();
        Engine.Step();
        Assert.Equal("Stage00", Active);
    }

    [Fact]
    public void TitleScriptLoadsStage01AndSetsStartPoint()
    {
        GManager gm = Scenes.Manager();
        Add<Title>("Title");
        Engine.Step();
        // Title sets startPoint on its first step, and return then loads Stage01 directly.
        Assert.True(gm.startPoint);
        Press("return");
        Assert.Equal("Stage01", Active);
    }

    [Fact]
    public void StageSelectShowsReachedIconsAndMovesWithinThem()
    {
        PlayerPrefs.SetInt("LevelReached", 2);
        Scenes.Start();
        Engine.Open("StageSelect");
        Engine.Step();
        var cursor = GameObject.Find("PlayerCursor").GetComponent<PlayerCursor>();
        // LevelReached 2 shows the first three of the four icons. Three right moves stop at
        // stageCount 2 with the cursor at x 10, so hidden stages can't be chosen.
        Assert.Equal(new[] { true, true, true, false }, cursor.stageIcon.Select(i => i.activeSelf));
        Press("right"); Press("d"); Press("right");
        Assert.Equal(2, GManager.instance.stageCount);
        Assert.Equal(10, cursor.transform.position.x);
        Press("left");
        Assert.Equal(1, GManager.instance.stageCount);
        // f8 sets LP to 0, while f6 sets LP to 4 and HUJIMI to 0. z from stage 1 then fades to
        // Stage01 1.
        Press("f8");
        Assert.Equal(0, GManager.instance.LP);
        Press("f6");
        Assert.Equal(4, GManager.instance.LP);
        Assert.Equal(0, PlayerPrefs.GetInt("HUJIMI"));
        Press("z");
        Engine.Frames(20);
        Assert.Equal("Stage01 1", Active);
    }

    [Fact]
    public void StageSelectBacksOutToTitle()
    {
        Scenes.Start();
        Engine.Open("StageSelect");
        Engine.Step();
        Press("backspace");
        Engine.Frames(20);
        Assert.Equal("Title", Active);
    }

    [Fact]
    public void LevelButtonsFollowTheSavedUnlocksAndOpenLevels()
    {
        Scenes.Manager();
        PlayerPrefs.SetInt("LevelReached", 1);
        PlayerPrefs.SetInt("StageCount", 2);
        Button[] Buttons() => Enumerable.Range(0, 3).Select(i => Add<Button>("Level" + i)).ToArray();
        var manager = Add<LevelManager>("LevelManager");
        manager.levelButtons = Buttons();
        var selector = Add<LevelSelector>("LevelSelector");
        selector.levelButtons = Buttons();
        selector.main = Add<Button>("Main");
        selector.fader = Scenes.Fader();
        Engine.Step();
        // LevelManager enables buttons up to the saved StageCount of 2, and LevelSelector up to
        // LevelReached 1. selector.OpenLevel(3) fades to Stage01 1, while manager.OpenLevel(6)
        // loads Ending in one step.
        Assert.Equal(new[] { true, true, false }, manager.levelButtons.Select(b => b.interactable));
        Assert.Equal(new[] { true, false, false }, selector.levelButtons.Select(b => b.interactable));

        selector.OpenLevel(3);
        Engine.Frames(30);
        Assert.Equal("Stage01 1", Active);
        manager.OpenLevel(6);
        Engine.Step();
        Assert.Equal("Ending", Active);
    }

    [Fact]
    public void ButtonFunctionLoadsTheNamedScene()
    {
        Add<ButtonFunction>("Button").StringArgFunction("Ending");
        Engine.Step();
        Assert.Equal("Ending", Active);
    }
}
