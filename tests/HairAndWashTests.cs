/*
 * Covers the hair-cut, colour and wash tasks and the customers around them. Tests mark tools as
 * owned in PlayerPrefs, start a level's task through the base class, and run the shown tool over
 * columns with Stroke, Cut or Wash. After Done, scores are read from the current task that
 * LevelController holds. Several tests follow one task into the next through Task Complete, so
 * their steps must keep that order. One test skips the menus and loads every task's scenes
 * directly to check that each gameplay scene starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HairAndWashTests : GameTest
{
    /// <summary>
    /// These are read on each use, so a test sees whatever instance exists after a scene change.
    /// </summary>
    static GameManager Manager { get { return GameManager.instance; } }
    static Task CurrentTask { get { return LevelController.instance.currentTask; } }

    /// <summary>Draws the shown wash tool down both columns of water drops.</summary>
    static void Wash(params int[] columns) { Stroke(420, 180, columns); }

    /// <summary>
    /// Stores 1 under each tool's name. Tests that use SCISSOR, TOWEL or PERFUME call this before
    /// StartTask.
    /// </summary>
    static void Own(params string[] tools)
    {
        foreach (var tool in tools) PlayerPrefs.SetInt(tool, 1);
    }

    [Fact]
    public void EveryTaskOfEveryLevelOpensAGameplaySceneThatStarts()
    {
        OpenLevel(1);
        // Medium_Beard is stored as the last beard style because each task is entered directly,
        // with no earlier task in this run to have stored one.
        PlayerPrefs.SetString(Utility.LAST_BEARD_STYLE, "Medium_Beard");
        var levels = LevelController.instance;
        foreach (var level in levels.allLevelObjective)
            for (int task = 0; task < level.allTask.Count; task++)
            {
                // The current objective, taskCounter and currentTask are set by hand in place of
                // the task list's choice. LevelTask and then GAME_PLAY are each loaded with two
                // frames, so their start code runs.
                levels.currentLevelObjective = LevelController.DeepCopy(level);
                levels.taskCounter = task;
                levels.currentTask = levels.currentLevelObjective.allTask[task];
                SceneManager.LoadScene(Utility.LEVEL_TASK);
                Game.Frames(2);
                SceneManager.LoadScene(Utility.GAME_PLAY);
                Game.Frames(2);
                Assert.Equal(Utility.GAME_PLAY, Scene);
                // Each gameplay scene must have filled the manager's taskBeard.
                Assert.NotEmpty(Manager.taskBeard);
            }
    }

    [Fact]
    public void TheScissorCutsTheShortHairOnceEachThenTheCombComesAndTheCoverageScores()
    {
        Own("SCISSOR");
        StartTask(10);
        var hair = HairToolController.instance;
        Assert.Null(Find("COMB_1"));
        Run("click SCISSOR");
        // Two scissor strokes at 810 give a coverage of 0.25 and hide ShortHair1. The tool index
        // stays 0 until a stroke at 1110; after that the scissor is gone and COMB_1, absent
        // before, takes its place.
        Stroke(840, 340, 810);
        Stroke(840, 340, 810);
        Assert.Equal(0.25f, hair.CalculatingResult());
        Assert.False(Find("ShortHair").transform.Find("ShortHair1").gameObject.activeSelf);
        Assert.Equal(0, hair.ActiveToolIndex);
        Stroke(840, 340, 1110);
        Assert.Equal(1, hair.ActiveToolIndex);
        Assert.Null(Find("SCISSOR"));
        Run("click COMB_1");
        // The comb goes down only to y 440 at column 910. It shows CombedHair2 but not
        // CombedHair4.
        Stroke(840, 440, 910);
        var combed = Find("CombedHair").transform;
        Assert.True(combed.Find("CombedHair2").GetComponent<MeshRenderer>().enabled);
        Assert.False(combed.Find("CombedHair4").GetComponent<MeshRenderer>().enabled);
        Run("click Done", "wait 1");
        Assert.Equal(0.75f, CurrentTask.percentageDone);
        Assert.Equal(Utility.COMPLETE, CurrentTask.status);
    }

    [Fact]
    public void TheHairCutLoadsItsHairByLevelAndIsScoredByItsTaskFile()
    {
        // Level 7 loads HairTask2 and level 6 loads HairOther, so the hair prefab depends on the
        // level. Pause then Menu is the route back between them.
        StartTask(7);
        Assert.Equal("HairTask2(Clone)", Manager.beardParent.name);
        Run("click Pause", "click Menu", "wait 1");
        StartTask(6);
        Assert.Equal("HairOther(Clone)", Manager.beardParent.name);
        Run("click TRIMMER_1");
        // Trimming columns 810 and 910 makes Hair2 Small and gives level 6 a full score of 1.
        Stroke(840, 440, 810, 910);
        Assert.Equal(BeardType.Small, Manager.beardParent.Find("Hair2").GetComponent<Beard>().type);
        Run("click Done", "wait 1");
        Assert.Equal(1, CurrentTask.percentageDone);
        Assert.Equal(Utility.COMPLETE, CurrentTask.status);
    }

    [Fact]
    public void OnLevel32AHairCutScoredBetweenAFifthAndThreeQuartersPasses()
    {
        Own("SCISSOR");
        StartTask(32);
        Run("click SCISSOR");
        // On level 32, scissor passes at 810 and 1110 hide Hair11 and score 0.77, which still
        // counts as complete.
        Stroke(840, 440, 810, 1110);
        Assert.False(Manager.beardParent.Find("Hair11").gameObject.activeSelf);
        Run("click Done", "wait 1");
        Assert.Equal(0.77f, CurrentTask.percentageDone);
        Assert.Equal(Utility.COMPLETE, CurrentTask.status);
    }

    [Fact]
    public void TheColourBrushColoursHairAndBeardByLengthAndItsPanelCloses()
    {
        Own("SCISSOR");
        StartTask(30);
        // COLORTOOL opens ColorPanel, and CloseColors shuts it within 0.3 seconds.
        Run("click COLORTOOL");
        Assert.True(Find("ColorPanel"));
        Run("click CloseColors", "wait 0.3");
        Assert.False(Find("ColorPanel"));
        // A stroke high at 1110 turns Hair11 into HairLong3 with color3. One lower at 960 turns
        // Chin2 into Short3, so the material follows whether the piece is long or short.
        Run("click SCISSOR", "click COLORTOOL", "click Color3");
        Stroke(840, 440, 1110);
        Stroke(540, 140, 960);
        var hair = Manager.beardParent.Find("Hair11");
        Assert.Equal("HairLong3", hair.GetComponent<MeshRenderer>().material.name);
        Assert.Equal(BeardColor.color3, hair.GetComponent<Beard>().color);
        Assert.Equal("Short3", Find("Chin2").GetComponent<MeshRenderer>().material.name);
        // The brush tip itself takes the chosen colour.
        Assert.Equal("Brush3", Find("ColorPortion").GetComponent<MeshRenderer>().material.name);
        Run("click ColorsDone", "wait 1");
        Assert.False(Find("ColorPanel"));
    }

    [Fact]
    public void TheWashShowsTheCutBeardAndItsToolsComeOneAtATimeThenItCompletesItself()
    {
        Own("TOWEL", "PERFUME");
        // Level 8 is a trim followed by a wash. After Done and the wait, NextTask goes through
        // Task Complete and the task list into BeardWash.
        StartTask(8);
        Run("click TRIMMER_1");
        Cut(1010, 1110);
        Run("click Done", "wait 4");
        NextTask();
        Assert.Equal("BeardWash", Scene);
        // The wash scene shows the trimmed beard: Small_Beard with piece 12 active and Small.
        var beard = Manager.beardParent;
        Assert.Equal("Small_Beard(Clone)", beard.name);
        Assert.True(beard.Find("12").gameObject.activeSelf);
        Assert.Equal(BeardType.Small, beard.Find("12").GetComponent<Beard>().type);
        Assert.False(Find("NewsPaperMan"));

        // TOWEL is not offered until the shower is used up. One shower stroke at 910 wets Drop2
        // and the shower stays; a second at 1010 removes it.
        Assert.Null(Find("TOWEL"));
        Run("click SHOWER");
        Wash(910);
        Assert.True(Find("Drop2").GetComponent<MeshRenderer>().enabled);
        Assert.True(Find("SHOWER"));
        Wash(1010);
        Assert.Null(Find("SHOWER"));
        // The towel over both columns dries Drop2. PERFUME is still absent at that point, although
        // it is owned.
        Run("click TOWEL");
        Wash(910, 1010);
        Assert.False(Find("Drop2").GetComponent<MeshRenderer>().enabled);
        Assert.Null(Find("PERFUME"));
        Run("click SHAVING_LOTION");
        Wash(910, 1010);
        // Using SHAVING_LOTION moves the tool index to 3.
        Assert.Equal(3, ToolController.instance.ActiveToolIndex);
        // The wash finishes without Done: the scene is still BeardWash after 3 seconds and Task
        // Complete after 4.5, with a full score.
        Run("wait 3");
        Assert.Equal("BeardWash", Scene);
        Run("wait 1.5");
        Assert.Equal("Task Complete", Scene);
        Assert.Equal(1, CurrentTask.percentageDone);
        Assert.Equal(Utility.COMPLETE, CurrentTask.status);
    }

    [Fact]
    public void DoneBeforeTheWashEndsScoresTheToolsUsed()
    {
        StartTask(28);
        Run("click RAZOR_1");
        Cut(1010, 1110);
        Run("click Done", "wait 4");
        NextTask();
        // Level 28's second task opens UpdateBeardWash with no beard object.
        Assert.Equal("UpdateBeardWash", Scene);
        Assert.Null(Manager.beardParent);
        // Done is not yet interactable. After the shower alone it scores 0.25 and the task fails.
        Run("click Done");
        Assert.Contains("Done is not interactable", screen.ToString());
        Run("click SHOWER");
        Wash(910, 1010);
        Run("click Done", "wait 1");
        Assert.Equal(0.25f, CurrentTask.percentageDone);
        Assert.Equal(Utility.FAILED, CurrentTask.status);
    }

    [Fact]
    public void CompletingLevel40sLastTaskShowsTheCongratulationOnlyOnceAndUnlocksNoLevelPastIt()
    {
        Own("TOWEL", "PERFUME");
        // Level 40 is played through all three of its tasks. The second task is a razor pass over
        // the lower band.
        StartTask(40);
        Run("click RAZOR_1");
        Cut(1010, 1110);
        Run("click Done", "wait 4");
        NextTask();
        Run("click RAZOR_1");
        Stroke(840, 440, 1010, 1110);
        Run("click Done", "wait 4");
        Assert.Equal(Utility.COMPLETE, CurrentTask.status);
        NextTask();
        // Uses the four wash tools in turn over both columns, then waits 9 seconds so the wash can
        // finish and move on.
        void WashAll()
        {
            foreach (var tool in new[] { "SHOWER", "TOWEL", "PERFUME", "SHAVING_LOTION" })
            {
                Run("click " + tool);
                Wash(910, 1010);
            }
            Run("wait 9");
        }
        WashAll();
        // The first completion shows CongratulationPanel and stores 2 under GAMECOMPLETE.
        Assert.True(Find("CongratulationPanel"));
        Assert.Equal(2, PlayerPrefs.GetInt(Utility.GAMECOMPLETE));
        Run("click OK");
        Assert.False(Find("CongratulationPanel"));
        // Replay runs the wash again, and this time the panel does not show.
        Run("click Replay", "wait 1", "tap 100 100", "wait 4");
        WashAll();
        Assert.Equal("Task Complete", Scene);
        Assert.False(Find("CongratulationPanel"));
        // Next after the last task goes back to level selection, and free mode still opens from
        // the main menu.
        Run("click Next", "wait 1");
        Assert.Equal("LevelSelection", Scene);
        Run("click Back", "wait 2", "click FreeMode", "wait 1");
        Assert.Equal("UpdateFreeMode", Scene);
    }

    [Fact]
    public void TheCustomersTakeTheNextFaceAClothColourAndBlink()
    {
        // On level 3 the seated customer wears Face 1. The waiting NewsPaperMan takes the
        // NEXT_FACE value, 2 or 3, for both face and eyes.
        StartTask(3);
        int next = PlayerPrefs.GetInt(Utility.NEXT_FACE);
        Assert.Contains(next, new[] { 2, 3 });
        Assert.Equal("Face 1", Find("Face").GetComponent<Renderer>().material.name);
        Assert.Equal("Face " + next, Find("NewsPaperManFace").GetComponent<Renderer>().material.name);
        Assert.Equal("Face " + next, Find("NewsPaperManEyes").GetComponent<Renderer>().material.name);
        Assert.True(Find("NewsPaperMan"));
        var cloth = Find<Cloth>("Cloth");
        // The cloth's colour must be one of its allcolor entries.
        Assert.Contains(cloth.mat.color, cloth.allcolor);
        var blink = Find<SkinnedMeshRenderer>("Face");
        // 130 samples taken 0.05 seconds apart cover 6.5 seconds. A blink shows up as weights both
        // above and below 50.
        float[] weights = Enumerable.Range(0, 130).Select(i => { Run("wait 0.05"); return blink.GetBlendShapeWeight(0); }).ToArray();
        Assert.True(weights.Max() > 50 && weights.Min() < 50);

        Run("click Pause", "click Menu", "wait 1");
        // Level 2 has no waiting customer, and its face is the one the earlier waiting customer
        // wore. NEXT_FACE then changes.
        StartTask(2);
        Assert.False(Find("NewsPaperMan"));
        Assert.Equal("Face " + next, Find("Face").GetComponent<Renderer>().material.name);
        Assert.NotEqual(next, PlayerPrefs.GetInt(Utility.NEXT_FACE));
    }
}
