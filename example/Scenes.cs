using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The scenes the game loads, built in code as their scene files would hold them: each object with the
/// fields its scripts read, and each button wired to the handler its role implies.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        SceneManager.Register(Utility.MAIN_MENU, MainMenu);
        SceneManager.Register(Utility.LEVEL_SELECTION, LevelSelection);
    }

    #region Main menu
    /// <summary>The persistent singletons sit in the main menu; their own Awake drops the copies made
    /// each time it loads again.</summary>
    static void Singletons()
    {
        var sceneManagement = Build.Add<SceneManagement>("SceneManagement");
        var fade = sceneManagement.fadeImage = Build.Image("Fade", sceneManagement.transform);
        fade.color = new Color(0, 0, 0, 1);
        sceneManagement.anim = fade.gameObject.AddComponent<Animator>();
        // The fade clip: "fade" 2 darkens the screen and 1 clears it, each in half a second.
        sceneManagement.anim.AddClip("fade", 0.5f, value => fade.color = new Color(0, 0, 0, (int)value == 2 ? 1 : 0));

        var sound = Build.Add<SoundController>("SoundController");
        AudioSource Source(string name, AudioClip clip, bool loop)
        {
            var source = Build.Add<AudioSource>(name, sound.transform);
            source.clip = clip;
            source.loop = loop;
            return source;
        }
        sound.audioSourceForSounds = Source("ToolSound", null, false);
        sound.backgroundaudio = Source("BackgroundMusic", null, true);
        sound.facePainAudio = Source("FacePainSound", Build.Clip("FacePain", 1), false);
        sound.buttonClick = Source("ButtonClickSound", Build.Clip("ButtonClick", 0.2f), false);
        sound.timerSound = Source("TimerSound", Build.Clip("Timer", 1), true);
        sound.backgroundAudioClip = new List<AudioClip> { Build.Clip("Music1", 60), Build.Clip("Music2", 60), Build.Clip("Music3", 60) };
        sound.winAudioClip = Build.Clip("Win", 2);
        sound.LooseAudioClip = Build.Clip("Lose", 2);
        sound.coinAddClip = Build.Clip("CoinAdd", 1);
        sound.coinRemoveClp = Build.Clip("CoinRemove", 1);
        foreach (var clip in new[] { "Click", "Razor", "Trimmer", "Scissor", "Towel", "Perfume", "Comb", "AfterShave", "Shower" })
            sound.SoundClip.Add(Build.Clip(clip, 1));

        Build.Add<LevelController>("LevelController");
        Build.Add<UnityInApp>("UnityInApp");
        Build.Add<AdMob>("AdMob");
        Build.Add<FacebookAudienceNetwork>("FacebookAudienceNetwork");
    }

    static void MainMenu()
    {
        Singletons();
        var canvas = Build.Panel("MainMenuCanvas");
        var menu = canvas.gameObject.AddComponent<MainMenu>();
        menu.titleArt = Build.Image("TitleArt", canvas, false).gameObject;
        Build.Button("Play", canvas, menu, "PlayButtonClicked");
        Build.Button("Settings", canvas, menu, "SettingButtonClicked");
        var settings = Build.Panel("SettingsPanel", canvas);
        menu.anim = settings.gameObject.AddComponent<Animator>();
        menu.soundSprite = Build.Sprites("SoundOn", "SoundOff");
        menu.musicSprite = Build.Sprites("MusicOn", "MusicOff");
        menu.soundButton = Build.Button("Sound", settings, menu, "SoundButtonClicked");
        menu.musicButton = Build.Button("Music", settings, menu, "MusicButtonClicked");
        Build.Button("Share", canvas, null, null);
        Build.Button("Rate", canvas, menu, "RateButtonClicked");
        Build.Button("MoreGames", canvas, menu, "MoreGamesButtonClicked");
        Build.Button("Shop", canvas, menu, "ShopButtonClicked");
        menu.quitCanvas = Build.Panel("QuitCanvas", canvas, false).gameObject;
        Build.Text("QuitText", menu.quitCanvas.transform, "Do you want to quit?");
        Build.Button("Yes", menu.quitCanvas.transform, menu, "YesButtonClicked");
        Build.Button("No", menu.quitCanvas.transform, menu, "NoButtonClicked");
        menu.eventSystem = Build.Add<EventSystem>("EventSystem", null, false).gameObject;
    }
    #endregion

    #region Level selection
    static void LevelSelection()
    {
        var canvas = Build.Panel("LevelSelectionCanvas");
        var selection = canvas.gameObject.AddComponent<LevelSelection>();
        selection.totalCoinText = Build.Text("Coins", canvas);
        Build.Button("Back", canvas, selection, "BackButtonClicked");
        Build.Add<EventSystem>("EventSystem");
    }
    #endregion
}
