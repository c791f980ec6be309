/*
 * Drives free mode end to end. Each test seeds PlayerPrefs so the main menu's FreeMode button
 * opens a chosen customer on a chosen level. It then checks the tools dealt, the tool list length,
 * the missing timer, the tutorial, the restart and exit paths, and how foam, scratches and colour
 * react to the tools. OpenFreeMode must run before any assertion, because it is what brings the
 * game into the UpdateFreeMode scene. After that, the Cut and Stroke helpers move the shown tool
 * over beard columns given by screen x.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FreeModeTests : GameTest
{
    /// <summary>Opens free mode from the main menu on the level (3 unless given), with the customer a restart keeps.</summary>
    static void OpenFreeMode(int customer, int level = 3)
    {
        // The level is stored as the last unlocked one. The theory expects level 3 to come back as
        // the current objective, and the level-1 test expects 1.
        PlayerPrefs.SetInt(Utility.LAST_UNLOCKED_LEVEL, level);
        // With the restart flag at 1, the stored number decides the customer. That is what lets
        // each theory row predict an exact tool list.
        PlayerPrefs.SetInt(Utility.IsRestartFreeMode, 1);
        PlayerPrefs.SetInt(Utility.FREEMODE_RANDOMNUMBER, customer);
        // The tap at 100,100 and the 4-second wait are the same entry steps StartTask uses after a
        // task list, and they leave the game panel ready.
        Run("wait 1", "click FreeMode", "wait 1", "tap 100 100", "wait 4");
    }

    /// <summary>
    /// A piece counts as shown only when its MeshRenderer is enabled. If no object has that name,
    /// Find returns null and the call throws, which fails the test.
    /// </summary>
    static bool Shown(string piece) { return Find(piece).GetComponent<MeshRenderer>().enabled; }

    /// <summary>
    /// Each row gives a customer number, the expected prefix of the beard object's name (null for
    /// the customer checked through HairToolController), the ToolList item count, and the tool
    /// names in the order FindObjectsOfType returns them.
    /// </summary>
    [Theory]
    [InlineData(1, "Beard", 6, "FOAM_BRUSH RAZOR_1 HEMOSTATIC_PENCIL TRIMMER_1 COLORTOOL RAZOR_2")]
    [InlineData(2, "Beard", 3, "FOAM_BRUSH RAZOR_1 HEMOSTATIC_PENCIL")]
    [InlineData(3, "Beard", 4, "FOAM_BRUSH RAZOR_1 HEMOSTATIC_PENCIL SCISSORFORBEARD")]
    [InlineData(4, "Hair", 3, "FOAM_BRUSH RAZOR_1 HEMOSTATIC_PENCIL")]
    [InlineData(5, null, 1, "SCISSOR")]
    public void EachCustomerComesWithItsToolsAndListLengthAndNoTimer(int customer, string pieces, int items, string tools)
    {
        OpenFreeMode(customer);
        Assert.Equal("UpdateFreeMode", Scene);
        // Level 3 is OpenFreeMode's default, so the current objective follows the stored last
        // unlocked level.
        Assert.Equal(3, LevelController.instance.currentLevelObjective.levelNumber);
        Assert.Equal(tools, string.Join(" ", Object.FindObjectsOfType<ToolDetails>().Select(t => t.name)));
        Assert.Equal(items, Find<ScrollController>("ToolList").noOfItems);
        // Customer 5 has no beard to check, so the test recognises it by a HairToolController
        // being present.
        if (pieces == null) Assert.NotNull(HairToolController.instance);
        else Assert.StartsWith(pieces, GameManager.instance.beardParent.name);
        Assert.True(Find("GamePlayPanel"));
        // After another second the Timer text is still empty, so free mode never shows a
        // countdown.
        Run("wait 1");
        Assert.Equal("", Find<Text>("Timer").text);
    }

    [Fact]
    public void OnLevel1NoLevelTutorialRunsAndThereIsNoDoneOrPause()
    {
        OpenFreeMode(1, 1);
        Assert.Equal(1, LevelController.instance.currentLevelObjective.levelNumber);
        // TutorialText must be absent even on level 1.
        Assert.Null(Find("TutorialText"));
        Run("click RAZOR_1");
        Cut(1110);
        // Done and Pause are clicked only so the screen log can be checked: it must report no
        // active button for either, rather than a disabled one, and the scene must stay the same.
        Run("click HEMOSTATIC_PENCIL", "click Done", "click Pause");
        Assert.DoesNotContain("not interactable", screen.ToString());
        Assert.Contains("no active button Done", screen.ToString());
        Assert.Contains("no active button Pause", screen.ToString());
        Assert.Equal("UpdateFreeMode", Scene);
    }

    [Fact]
    public void TheFreeModeTutorialShowsTheFirstTimeOnlyAndClosesAtTheSeventhToolAndRestartKeepsTheCustomer()
    {
        OpenFreeMode(5);
        Assert.True(Find("TutorialFreeModePanel"));
        // Six clicks on ToolsRight leave the free-mode tutorial open; the seventh closes it.
        for (int i = 0; i < 6; i++) Run("click ToolsRight", "wait 0.2");
        Assert.True(Find("TutorialFreeModePanel"));
        Run("click ToolsRight", "wait 0.2");
        Assert.False(Find("TutorialFreeModePanel"));

        // The flag is cleared before FreeRestart so the test can see the restart set it back to 1
        // and keep customer 5, which is recognised again by its HairToolController.
        PlayerPrefs.SetInt(Utility.IsRestartFreeMode, 0);
        Run("click FreeRestart", "wait 1", "tap 100 100", "wait 4");
        Assert.Equal("UpdateFreeMode", Scene);
        Assert.NotNull(HairToolController.instance);
        Assert.Equal(1, PlayerPrefs.GetInt(Utility.IsRestartFreeMode));
        Assert.False(Find("TutorialFreeModePanel"));
        Run("wait 1");
        Assert.Equal("", Find<Text>("Timer").text);
    }

    [Fact]
    public void SubmitShowsWellDoneThenLevelSelectionAndMenuLeavesADrawnCustomer()
    {
        OpenFreeMode(2);
        // Submit leads to the well-done scene and clears the restart flag, so the next entry draws
        // its own customer.
        Run("click Submit", "wait 1");
        Assert.Equal(Utility.WELLDONE_SCENE, Scene);
        Assert.Equal(0, PlayerPrefs.GetInt(Utility.IsRestartFreeMode));
        // After five more seconds the well-done scene moves to level selection with no click.
        Run("wait 5");
        Assert.Equal("LevelSelection", Scene);

        // The flag is left at 0 here, so the customer is drawn. The test only requires that some
        // tool set appears.
        Run("click Back", "wait 2", "click FreeMode", "wait 1", "tap 100 100", "wait 4");
        Assert.Equal("UpdateFreeMode", Scene);
        Assert.NotEmpty(Object.FindObjectsOfType<ToolDetails>());
        Run("click FreeMenu", "wait 1");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void FoamScratchesAndColourFollowTheFreeModeTools()
    {
        // Customer 1 is the only row whose tools include foam, razor, pencil, colour and trimmer,
        // and this walk needs all of them.
        OpenFreeMode(1);
        Run("click FOAM_BRUSH");
        Cut(1110, 810);
        Assert.True(Shown("Foam11") && Shown("Foam2"));
        Run("click RAZOR_1");
        // A razor pass over the foamed 1110 column removes Foam11 and deactivates beard piece 11
        // without leaving a scratch.
        Cut(1110);
        Assert.False(Shown("Foam11"));
        Assert.False(GameManager.instance.beardParent.Find("11").gameObject.activeSelf);
        Assert.False(Shown("Scratch11"));

        // The razor is carried across to column 1010 and pressed at y 290, where no foam was put.
        // This shows Scratch8, sets the face's pain flag and plays the pain sound. After release
        // and 1.5 seconds the pain flag is off again.
        Run("down 1460 340", "move 1460 640", "move 1010 640", "down 1010 290", "wait 0.02");
        Assert.True(Shown("Scratch8"));
        Assert.True(Find<EyeAnimation>("Face").facepain);
        Assert.True(SoundController.instance.facePainAudio.isPlaying);
        Run("up", "wait 1.5");
        Assert.False(Find<EyeAnimation>("Face").facepain);
        Run("click HEMOSTATIC_PENCIL");
        // The hemostatic pencil over column 1010 hides Scratch8 again.
        Cut(1010);
        Assert.False(Shown("Scratch8"));

        // Colour 2 is brushed on column 910 before the trimmer runs over 910 and 810. Piece 5 ends
        // Small with the ShortColor2 material, while piece 2 ends Small but with LongBeard.
        Run("click COLORTOOL", "click Color2");
        Cut(910);
        Run("click TRIMMER_1");
        Cut(910, 810);
        var beard = GameManager.instance.beardParent;
        Assert.Equal(BeardType.Small, beard.Find("5").GetComponent<Beard>().type);
        Assert.Equal("ShortColor2", beard.Find("5").GetComponent<MeshRenderer>().material.name);
        Assert.Equal(BeardType.Small, beard.Find("2").GetComponent<Beard>().type);
        Assert.Equal("LongBeard", beard.Find("2").GetComponent<MeshRenderer>().material.name);
        // The trimmer also clears Foam2, which was left from the first foam stroke.
        Assert.False(Shown("Foam2"));
    }
}
