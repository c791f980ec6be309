/*
 * Drives the game's beard-cut levels through scripted input and checks the state that follows. The
 * state checked covers the intro's timing, the tool buttons and their scrolling list, cutting with
 * razor, trimmer and scissor, turning a tool and the face, scoring on Done, coins won and lost,
 * level unlocking, the time-up path, pause, the task panel's zoom and the tutorials of levels one
 * and five. Each test enters through OpenLevel or StartTask from GameTest, feeds Run a list of
 * commands (click a name, wait seconds, tap, down, move, up), then reads objects by name with Find
 * or through the game's static instances. Timed checks come in pairs, one just before and one just
 * after a wait, so that the expected moment lies between them.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BeardCutTests : GameTest
{
    static GameManager Manager { get { return GameManager.instance; } }
    /// <summary>
    /// Looks a piece up by its child name under beardParent; a name that isn't there makes Find
    /// return null, and GetComponent on that null throws, failing the test.
    /// </summary>
    static Beard Piece(string name) { return Manager.beardParent.Find(name).GetComponent<Beard>(); }

    [Fact]
    public void TheIntroRunsFourteenSecondsOrFiveTimesFasterAfterAClickThenTheTimerStarts()
    {
        OpenLevel(2);
        // The gameplay panel must still be hidden after 1 + 14 seconds of waiting and shown one
        // second later, so the intro ends inside that last second.
        Run("click Next", "wait 1", "wait 14");
        Assert.False(Find("GamePlayPanel"));
        Run("wait 1");
        Assert.True(Find("GamePlayPanel"));
        Assert.Equal("00:59", Find<Text>("Timer").text);

        // A restart replays the intro, and the tap speeds it up: the panel is still off 3 seconds
        // after the tap and on 0.6 seconds later.
        Run("click Pause", "click Restart", "wait 1", "wait 1", "tap 100 100", "wait 3");
        Assert.False(Find("GamePlayPanel"));
        Run("wait 0.6");
        Assert.True(Find("GamePlayPanel"));
        // After the restart the timer is back to a full minute, and the camera dolly stands at
        // path position 3 once the intro is over.
        Assert.Equal(60, Find<Timer>("Timer").timeLeft, 0);
        Assert.Equal(3, Find<CinemachineTrackedDolly>("VirtualCamera").m_PathPosition);
    }

    [Fact]
    public void AToolButtonShowsItsToolAndMakesTheOtherButtonsClickableAndTheListScrolls()
    {
        StartTask(26);
        // Choosing a tool shows its tool object and disables its own button; choosing another
        // hides the first tool and enables the first button again.
        Run("click RAZOR_1");
        Assert.True(Find("RAZOR_1Tool"));
        Assert.False(Find<Button>("RAZOR_1").interactable);
        Run("click TRIMMER_1");
        Assert.True(Find("TRIMMER_1Tool"));
        Assert.False(Find("RAZOR_1Tool"));
        Assert.True(Find<Button>("RAZOR_1").interactable);
        Assert.False(Find<Button>("TRIMMER_1").interactable);

        Assert.False(Find<Button>("ToolsLeft").interactable);
        // Each ToolsRight click is given 0.2 seconds to finish its scroll. One click moves the
        // list to x = -150, and ToolsLeft, off at the start, comes on later.
        Run("click ToolsRight", "wait 0.2");
        Assert.Equal(-150, Find<RectTransform>("ToolButtons").anchoredPosition.x);
        // After four clicks in all, the list is at its right end: ToolsRight is off and ToolsLeft
        // on.
        Run("click ToolsRight", "wait 0.2", "click ToolsRight", "wait 0.2", "click ToolsRight", "wait 0.2");
        Assert.False(Find<Button>("ToolsRight").interactable);
        Assert.True(Find<Button>("ToolsLeft").interactable);
    }

    [Fact]
    public void TheRazorRemovesThePiecesItIsDrawnDownAndTheirFallEffectsGoBackToThePool()
    {
        StartTask(2);
        Run("click RAZOR_1");
        // Done stays disabled until a cut has been made.
        Assert.False(Manager.doneButton.interactable);
        Cut(1110);
        Assert.True(Manager.doneButton.interactable);
        // This cut hides pieces 9, 10 and 11, leaves 8, and drops them from currentBeard: 12 - 3 =
        // 9 left.
        foreach (var name in new[] { "9", "10", "11" }) Assert.False(Manager.beardParent.Find(name).gameObject.activeSelf);
        Assert.True(Manager.beardParent.Find("8").gameObject.activeSelf);
        Assert.Equal(9, Manager.currentBeard.Count);
        Assert.DoesNotContain(Manager.currentBeard, b => b.name == "10");
        // Each removed piece takes one fall effect from the pool of ten, leaving 10 - 3 = 7. The
        // three effects sit at the scene root until they return, and all ten are back within 9
        // seconds.
        var pool = Find("PoolManager").transform.Find("BeardFallPool");
        Assert.Equal(7, pool.childCount);
        Assert.Equal(3, Object.FindObjectsOfType<DisableObject>().Count(e => e.transform.parent == null));
        Run("wait 9");
        Assert.Equal(10, pool.childCount);
        Assert.Equal(new Vector3(5, -2, 10), Find("RAZOR_1Tool").transform.localPosition);
    }

    [Fact]
    public void TheTrimmerAndTheBeardScissorTurnLargePiecesSmall()
    {
        StartTask(26);
        Run("click TRIMMER_1");
        // The trimmer and then the beard scissor make one cut each. Pieces 7 to 12 end small,
        // still shown and still counted, with the short-beard material, while piece 6 stays large
        // and no piece leaves currentBeard.
        Cut(1010);
        Run("click SCISSORFORBEARD");
        Cut(1110);
        foreach (var name in new[] { "7", "8", "9", "10", "11", "12" })
        {
            Assert.Equal(BeardType.Small, Piece(name).type);
            Assert.True(Piece(name).gameObject.activeSelf);
            Assert.Equal(BeardType.Small, Manager.currentBeard.Single(b => b.name == name).type);
        }
        Assert.Equal("ShortBeard", Piece("12").GetComponent<MeshRenderer>().material.name);
        Assert.Equal(BeardType.Large, Piece("6").type);
        Assert.Equal(12, Manager.currentBeard.Count);
    }

    [Fact]
    public void ADoubleTapTurnsAToolAndADragOffTheToolsTurnsTheFace()
    {
        StartTask(2);
        // Two taps on the held tool's point turn its Grip to 180 degrees about y.
        Run("click RAZOR_1", "tap 1460 340", "tap 1460 340");
        Assert.Equal(180, Find("RAZOR_1Tool").transform.Find("Grip").localEulerAngles.y);
        // A drag that starts away from the tools, 200 pixels from x 300 to 500, is expected to
        // turn the camera rig 40 degrees about y.
        Run("down 300 300", "move 500 300", "up");
        Assert.Equal(40, Manager.cameraPosition.transform.localEulerAngles.y, 3);
    }

    [Fact]
    public void DoneScoresTheCutAndTaskCompleteCountsTheCoinsInAndUnlocksTheNextLevel()
    {
        // Coins start at 100, so the count-in can be checked as 100 plus the number the result
        // screen shows.
        PlayerPrefs.SetInt(Utility.COIN, 100);
        StartTask(2);
        Run("click RAZOR_1");
        // These two cuts together score the whole task: percentageDone is 1, shown as "100 %".
        Cut(1110, 1010);
        Run("click Done", "wait 1");
        Assert.Equal("Task Complete", Scene);
        Assert.Equal(1, LevelController.instance.currentTask.percentageDone);
        Assert.Same(SceneManagement.instance.screenShotImage, Find<Image>("ScreenShot").sprite);
        Assert.Equal("Task Completed", Find<Text>("TaskStatus").text);
        Assert.Same(SoundController.instance.winAudioClip, SoundController.instance.backgroundaudio.clip);
        // Next stays off while the coins are counted in, and the totals are checked only 3 seconds
        // later.
        Assert.False(Find<Button>("Next").interactable);
        Run("wait 3");
        Assert.Equal("100 %", Find<Text>("AccuracyText").text);
        int earned = int.Parse(Find<Text>("CoinEarnedText").text);
        Assert.True(earned > 0);
        Assert.Equal((100 + earned).ToString(), Find<Text>("Coins").text);
        Assert.Equal(100 + earned, PlayerPrefs.GetInt(Utility.COIN));
        // Finishing level 2 marks level 3 under LEVEL_NUMBER + 3 and makes it the last unlocked
        // one, so its button on LevelSelection is clickable.
        Assert.Equal(1, PlayerPrefs.GetInt(Utility.LEVEL_NUMBER + 3));
        Assert.Equal(3, PlayerPrefs.GetInt(Utility.LAST_UNLOCKED_LEVEL));
        Run("click Next", "wait 1");
        Assert.Equal("LevelSelection", Scene);
        Assert.True(Find<Button>("Level3").interactable);
    }

    [Fact]
    public void NextAfterATaskThatIsNotTheLastOpensTheTaskListWithItDoneAndTheNextCurrent()
    {
        // Level 3 has a task after the beard cut. Next leads back to the task list with the cut
        // shown done and the wash highlighted and set in GAME_PLAY, while level 4 stays locked.
        StartTask(3);
        Run("click RAZOR_1");
        Cut(1110, 1010);
        Run("click Done", "wait 4", "click Next", "wait 1");
        Assert.Equal("LevelTask", Scene);
        Assert.True(Find("BeardCutDone"));
        Assert.True(Find("BeardWashGlow"));
        Assert.Equal("BeardWash", Utility.GAME_PLAY);
        Assert.Equal(0, PlayerPrefs.GetInt(Utility.LEVEL_NUMBER + 4));
    }

    [Fact]
    public void AFailedTaskLosesCoinsButNeverBelowZeroAndReplayPlaysItAgain()
    {
        // With 10 coins and a cut that scores 0.25, the task fails; the coin loss leaves the total
        // at 0, not below it.
        PlayerPrefs.SetInt(Utility.COIN, 10);
        StartTask(2);
        Run("click RAZOR_1");
        Cut(810);
        Run("click Done", "wait 1");
        Assert.Equal(0.25f, LevelController.instance.currentTask.percentageDone, 3);
        Assert.Equal("Task Failed", Find<Text>("TaskStatus").text);
        Assert.Equal("Coin lost", Find<Text>("CoinEarnedLabel").text);
        Assert.Same(SoundController.instance.LooseAudioClip, SoundController.instance.backgroundaudio.clip);
        Run("wait 3");
        // A failed task has no Next button, and Replay reloads the same scene.
        Assert.Null(Find("Next"));
        Assert.Equal("0", Find<Text>("Coins").text);
        Assert.Equal(0, PlayerPrefs.GetInt(Utility.COIN));
        Assert.Equal(0, PlayerPrefs.GetInt(Utility.LEVEL_NUMBER + 3));
        Run("click Replay", "wait 1");
        Assert.Equal("LongBeardcutWithRazor", Scene);
    }

    [Fact]
    public void AtFifteenSecondsTheTimerWarnsAndAtZeroTimeStopsTheToolDropsAndDoneStillScores()
    {
        StartTask(2);
        Run("click RAZOR_1");
        Cut(1110);
        // There is no warning after 20 seconds. By 37 seconds the timer sound plays and the Timer
        // animator has TimeUp set.
        Run("wait 20");
        Assert.False(SoundController.instance.timerSound.isPlaying);
        Run("wait 17");
        Assert.True(SoundController.instance.timerSound.isPlaying);
        Assert.True(Find<Animator>("Timer").GetBool("TimeUp"));
        // A drag begun on the tool is still held when time runs out, so the test can see the tool
        // let go at zero.
        Run("down 1460 340", "move 1460 500");
        Assert.NotEqual(Utility.Tool.NONE, Manager.currentSelectedTools);
        // At zero the time-up panel shows, time is frozen, the held tool is released and the
        // warning sound stops.
        Run("wait 16");
        Assert.True(Find("TimeUpPanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Utility.Tool.NONE, Manager.currentSelectedTools);
        Assert.False(SoundController.instance.timerSound.isPlaying);
        // TimeUpDone still scores the one cut that was made: status COMPLETE with 0.75 done, and
        // time runs again.
        Run("up", "click TimeUpDone", "wait 1");
        Assert.Equal("Task Complete", Scene);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(Utility.COMPLETE, LevelController.instance.currentTask.status);
        Assert.Equal(0.75f, LevelController.instance.currentTask.percentageDone, 3);
    }

    [Fact]
    public void PauseFreezesTimeAndResumeRestartAndMenuLeaveIt()
    {
        StartTask(2);
        Run("click Pause");
        Assert.True(Find("PausePanel"));
        Assert.Equal(0, Time.timeScale);
        Run("click Resume");
        Assert.False(Find("PausePanel"));
        Assert.Equal(1, Time.timeScale);
        var first = Manager;
        // Restart builds the scene afresh with a new GameManager. Both Restart and Menu set
        // timeScale back to 1 after Pause froze it.
        Run("click Pause", "click Restart", "wait 1", "tap 100 100", "wait 4");
        Assert.NotSame(first, Manager);
        Assert.Equal("LongBeardcutWithRazor", Scene);
        Assert.Equal(1, Time.timeScale);
        Run("click Pause", "click Menu", "wait 1");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheTaskPanelZoomsInAndOutOnceEachZoomHasEnded()
    {
        StartTask(2);
        var play = Find<GamePlay>("GamePlayCanvas");
        // A second click during the zoom is ignored, so ZoomAmount stays 1. The panel counts as
        // zoomed in only after the 0.5 second zoom has ended.
        Run("click TaskPanel", "click TaskPanel");
        Assert.Equal(1, play.taskPanel.GetInteger("ZoomAmount"));
        Assert.False(play.isTaskPanelZoomedIn);
        Run("wait 0.5");
        Assert.True(play.isTaskPanelZoomedIn);
        Assert.True(Find("TaskPanelOverlay"));
        // Zooming out clears ZoomAmount and hides the overlay once its 0.5 seconds have run.
        Run("click TaskPanel");
        Assert.Equal(0, play.taskPanel.GetInteger("ZoomAmount"));
        Run("wait 0.5");
        Assert.False(play.isTaskPanelZoomedIn);
        Assert.False(Find("TaskPanelOverlay"));
    }

    [Fact]
    public void TheLevelOneTutorialRunsItsStepsToTheEnd()
    {
        StartTask(1);
        var text = Find<Text>("TutorialText");
        Assert.Equal("Tap To Check Your Task", text.text);
        // The text moves on after each action in turn: opening and closing the task panel, a timed
        // swipe hint, taking the tool, a cut and a double tap, then two timed messages.
        Run("click TaskPanel");
        Assert.Equal("Ok ! Got It", text.text);
        Run("wait 0.5", "click TaskPanel");
        Assert.Equal("Swipe To Rotate The Face", text.text);
        Assert.False(Find<Button>("RAZOR_1").interactable);
        Run("wait 3");
        Assert.Equal("Take Your Tool", text.text);
        Run("click TutorialTakeTool");
        Assert.Equal("Drag The Razor To Shave", text.text);
        Assert.True(Find("RAZOR_1Tool"));
        Cut(1110);
        Assert.Equal("Double Tap On The Razor To Flip", text.text);
        Run("tap 1460 340", "tap 1460 340");
        Assert.Equal("", text.text);
        Run("wait 6");
        Assert.Equal("Finish Your Task Before Time's Up", text.text);
        Run("wait 7");
        Assert.False(Find("TutorialPanel"));
        // When the tutorial closes, RAZOR_1 is the chosen tool, so its button is off and RAZOR_2's
        // is on.
        Assert.True(Find<Button>("RAZOR_2").interactable);
        Assert.False(Find<Button>("RAZOR_1").interactable);
    }

    [Fact]
    public void TheLevelFiveTutorialLeadsToTheToolTheTaskNeeds()
    {
        StartTask(5);
        var text = Find<Text>("TutorialText");
        Run("click TaskPanel", "wait 0.5", "click TaskPanel");
        Assert.Equal("tap on arrow to search perfect tool for this task", text.text);
        // After three scrolls right the text asks for a tool. Taking TRIMMER_1 ends the tutorial
        // with that tool chosen and RAZOR_1 clickable again.
        Run("click ToolsRight", "wait 0.2", "click ToolsRight", "wait 0.2", "click ToolsRight", "wait 0.2");
        Assert.Equal("Take Your Tool", text.text);
        Run("click TRIMMER_1");
        Assert.False(Find("TutorialPanel"));
        Assert.True(Find("TRIMMER_1Tool"));
        Assert.False(Find<Button>("TRIMMER_1").interactable);
        Assert.True(Find<Button>("RAZOR_1").interactable);
    }
}
