/*
 * Checks the level selection screen reached from the main menu: the coin display, the GetCoin,
 * UnlockAll and LockAll buttons, paging, level 1's intro, locked and unlocked levels, and the task
 * list. Playable reads a level button's interactable flag. After changing what is unlocked, tests
 * go Back and Play again so the screen is rebuilt from the stored values.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : GameTest
{
    static bool Playable(int level) { return Find<Button>("Level" + level).interactable; }

    [Fact]
    public void ShowsTheStoredCoinsAndBackGoesToTheMainMenu()
    {
        PlayerPrefs.SetInt(Utility.COIN, 250);
        OpenLevelSelection();
        Assert.Equal("250", Find<Text>("Coins").text);
        Run("click Back", "wait 1");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void GetCoinAddsAThousandAndUnlockAllAndLockAllSetWhichLevelsArePlayable()
    {
        OpenLevelSelection();
        Assert.True(Playable(1));
        Assert.False(Playable(2));
        // With no coins stored, GetCoin leaves 1000 both on screen and in PlayerPrefs.
        Run("click GetCoin");
        Assert.Equal("1000", Find<Text>("Coins").text);
        Assert.Equal(1000, PlayerPrefs.GetInt(Utility.COIN));

        // After the screen is rebuilt, every level is playable and the Scissor marker sits on
        // Level40.
        Run("click UnlockAll", "click Back", "wait 2", "click Play", "wait 1");
        for (int level = 1; level <= 40; level++) Assert.True(Playable(level));
        Assert.Equal("Level40", Find("Scissor").transform.parent.name);

        // LockAll leaves only level 1 playable and moves the marker back to it.
        Run("click LockAll", "click Back", "wait 2", "click Play", "wait 1");
        Assert.True(Playable(1));
        for (int level = 2; level <= 40; level++) Assert.False(Playable(level));
        Assert.Equal("Level1", Find("Scissor").transform.parent.name);
    }

    [Fact]
    public void OpensOnThePageOfTheLastUnlockedLevelAndTheArrowsStopAtTheEnds()
    {
        // With 23 as last unlocked, the pages open at x -3840. One Right click moves them 1920
        // further, to -5760, where Right is disabled and another click is logged as not
        // interactable.
        PlayerPrefs.SetInt(Utility.LAST_UNLOCKED_LEVEL, 23);
        OpenLevelSelection();
        var pages = Find<RectTransform>("Pages");
        Assert.Equal(-3840, pages.anchoredPosition.x);
        Assert.Equal("Level23", Find("Scissor").transform.parent.name);
        Assert.True(Find<Button>("Left").interactable && Find<Button>("Right").interactable);

        Run("click Right", "wait 0.5");
        Assert.Equal(-5760, pages.anchoredPosition.x);
        Assert.False(Find<Button>("Right").interactable);
        Run("click Right");
        Assert.Contains("Right is not interactable", screen.ToString());

        // Three Left clicks bring -5760 back to 0. There Left is disabled and Right is enabled
        // again.
        Run("click Left", "wait 0.5", "click Left", "wait 0.5", "click Left", "wait 0.5");
        Assert.Equal(0, pages.anchoredPosition.x);
        Assert.False(Find<Button>("Left").interactable);
        Assert.True(Find<Button>("Right").interactable);
    }

    [Fact]
    public void LevelOneStartsTheMusicAndPlaysTheIntroBeforeItsTasks()
    {
        OpenLevelSelection();
        // Clicking level 1 starts the background music at once. A second later the Animation scene
        // is open; 2.5 seconds after that its dolly camera is at path position 3; 2 seconds later
        // the LevelTask scene is showing.
        Run("click Level1");
        Assert.True(SoundController.instance.backgroundaudio.isPlaying);
        Run("wait 1");
        Assert.Equal("Animation", Scene);
        Run("wait 2.5");
        Assert.Equal(3, Find<CinemachineTrackedDolly>("DollyCamera").m_PathPosition);
        Run("wait 2");
        Assert.Equal("LevelTask", Scene);
        Assert.Equal(1, LevelController.instance.currentLevelObjective.levelNumber);
    }

    [Fact]
    public void ALockedLevelCannotBeOpenedAndAnUnlockedOneOpensItsTasks()
    {
        OpenLevelSelection();
        // A locked level's button is logged as not interactable and the scene stays the same.
        Run("click Level2", "wait 1");
        Assert.Equal("LevelSelection", Scene);
        Assert.Contains("Level2 is not interactable", screen.ToString());

        // Unlocking only needs the LEVEL_NUMBER key plus the level number set to 1. Going back and
        // in again makes the button read it.
        PlayerPrefs.SetInt(Utility.LEVEL_NUMBER + 2, 1);
        Run("click Back", "wait 2", "click Play", "wait 1", "click Level2", "wait 1");
        Assert.Equal("LevelTask", Scene);
        Assert.Equal(2, LevelController.instance.currentLevelObjective.levelNumber);
    }

    [Fact]
    public void TheTaskListShowsTheLevelsTasksMarksTheCurrentOneAndPicksItsScene()
    {
        // Level 37 lists its three tasks, with a glow on the first and none marked done. GAME_PLAY
        // then names the first task's scene.
        OpenLevel(37);
        Assert.Equal("Level : 37", Find<Text>("LevelText").text);
        foreach (var task in new[] { "BeardCutTask", "HairCutTask", "BeardWashTask" }) Assert.NotNull(Find(task));
        Assert.NotNull(Find("BeardCutGlow"));
        Assert.Null(Find("HairCutGlow"));
        Assert.Null(Find("BeardCutDone"));
        Assert.Equal("UpdateBeardCut1", Utility.GAME_PLAY);
        Run("click Back", "wait 1");
        Assert.Equal("LevelSelection", Scene);
    }
}
