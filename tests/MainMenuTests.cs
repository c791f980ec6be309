/*
 * Exercises the main menu right after boot: the one-second delay before art and input appear,
 * muting sound and music and keeping that across a restart, the animated settings panel, the
 * Escape quit dialog, and the fade into level selection.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void StartShowsTheMenuAndTurnsOnTitleArtAndInputAfterASecond()
    {
        Assert.Equal("MainMenu", Scene);
        // These buttons are absent from the menu at start.
        foreach (var hidden in new[] { "Share", "Rate", "MoreGames", "Shop" }) Assert.Null(Find(hidden));
        // A click at 0.9 seconds finds no event system and is logged as no input. By 1 second,
        // TitleArt and the EventSystem exist.
        Run("wait 0.9", "click Play");
        Assert.Null(Find("TitleArt"));
        Assert.Null(EventSystem.current);
        Assert.Contains("no input", screen.ToString());
        Run("wait 0.1");
        Assert.NotNull(Find("TitleArt"));
        Assert.NotNull(EventSystem.current);
    }

    [Fact]
    public void SoundAndMusicButtonsSwitchMuteStoreAndAreRestoredAtTheNextStart()
    {
        // A temporary PlayerPrefs file lets the settings survive Engine.Reset and a second
        // Game.Boot, which together act as the next start. The file is deleted once the game has
        // booted.
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        PlayerPrefs.UseFile(file);
        Run("wait 1", "click Sound", "click Music");
        var sound = SoundController.instance;
        Assert.False(sound.isSoundOn);
        // Sound mutes four audio sources and music mutes only the background one. Both store 0,
        // and the -1 default tells a missing key apart from off.
        Assert.True(sound.buttonClick.mute && sound.audioSourceForSounds.mute && sound.timerSound.mute && sound.facePainAudio.mute);
        Assert.False(sound.isMusicOn);
        Assert.True(sound.backgroundaudio.mute);
        Assert.Equal(0, PlayerPrefs.GetInt(Utility.Sound, -1));
        Assert.Equal(0, PlayerPrefs.GetInt(Utility.Music, -1));
        Assert.Equal("SoundOff", Find<Button>("Sound").image.sprite.name);
        Assert.Equal("MusicOff", Find<Button>("Music").image.sprite.name);
        PlayerPrefs.Save();

        Engine.Reset();
        PlayerPrefs.UseFile(file);
        Game.Boot();
        File.Delete(file);
        Assert.False(SoundController.instance.isSoundOn);
        Assert.True(SoundController.instance.buttonClick.mute);
        Assert.True(SoundController.instance.backgroundaudio.mute);
        Assert.Equal("SoundOff", Find<Button>("Sound").image.sprite.name);
        // Input again needs the first second, and then clicking Sound turns sound back on.
        Run("wait 1", "click Sound");
        Assert.True(SoundController.instance.isSoundOn);
        Assert.False(SoundController.instance.buttonClick.mute);
        Assert.Equal("SoundOn", Find<Button>("Sound").image.sprite.name);
    }

    [Fact]
    public void SettingsOpensThenClosesAndIgnoresClicksWithinTheAnimation()
    {
        // A second Settings click half a second after opening is ignored while the animation runs.
        // One a further half second later closes the panel.
        Run("wait 1", "click Settings");
        var panel = Find<Animator>("SettingsPanel");
        Assert.Equal(1, panel.GetInteger("isOpen"));
        Run("wait 0.5", "click Settings");
        Assert.Equal(1, panel.GetInteger("isOpen"));
        Run("wait 0.5", "click Settings");
        Assert.Equal(0, panel.GetInteger("isOpen"));
    }

    [Fact]
    public void EscapeOpensTheQuitDialogNoResumesAndYesQuits()
    {
        // Escape opens QuitCanvas and sets time scale to 0. No closes it and restores 1, and Yes
        // sets Engine.quit and logs Quit.
        Run("wait 1", "key Escape");
        Assert.NotNull(Find("QuitCanvas"));
        Assert.Equal(0, Time.timeScale);
        Run("click No");
        Assert.Null(Find("QuitCanvas"));
        Assert.Equal(1, Time.timeScale);
        Run("key Escape", "click Yes");
        Assert.True(Engine.quit);
        Assert.Contains("Quit", screen.ToString());
    }

    [Fact]
    public void PlayFadesOutAndLoadsLevelSelection()
    {
        PlayerPrefs.SetInt(Utility.COIN, 120);
        // Play shows the fade image while MainMenu is still active. Level selection is loaded by
        // 0.6 seconds, the fade is gone 0.6 seconds later, and the stored 120 coins are shown.
        Run("wait 1", "click Play");
        var fade = SceneManagement.instance.fadeImage;
        Assert.True(fade.gameObject.activeInHierarchy);
        Assert.Equal("MainMenu", Scene);
        Run("wait 0.6");
        Assert.Equal("LevelSelection", Scene);
        Run("wait 0.6");
        Assert.False(fade.gameObject.activeInHierarchy);
        Assert.Equal("120", Find<Text>("Coins").text);
    }
}
