/*
 * Builds in code every scene other than gameplay. Register pairs each scene name from Utility with
 * the method that builds it. Each builder creates the scene's objects and attaches its controller
 * script. It then fills the fields that script reads and gives each button its target script, a
 * handler name and sometimes an argument. The main menu builder also makes the persistent
 * singletons through Singletons, so they are created each time the main menu is built. The level
 * selection, shop and level task scenes each add their own EventSystem.
 */
using System.Collections.Generic;
using Cinemachine;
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
        // Each scene name is paired with its builder method; the gameplay scenes are registered
        // separately by RegisterGamePlay at the end.
        SceneManager.Register(Utility.MAIN_MENU, MainMenu);
        SceneManager.Register(Utility.LEVEL_SELECTION, LevelSelection);
        SceneManager.Register(Utility.ANIMATION, Animation);
        SceneManager.Register(Utility.LEVEL_TASK, LevelTask);
        SceneManager.Register(Utility.SHOP, Shop);
        RegisterGamePlay();
    }

    /// <summary>The 40 levels, as the main menu's LevelController holds them in its scene.</summary>
    [System.Serializable]
    public class LevelList
    {
        /// <summary>
        /// JsonUtility fills fields by name, so this must stay allLevelObjective to match the key
        /// in the Levels text asset.
        /// </summary>
        public List<LevelObjective> allLevelObjective;
    }

    #region Main menu
    /// <summary>The persistent singletons sit in the main menu; their own Awake drops the copies made
    /// each time it loads again.</summary>
    static void Singletons()
    {
        var sceneManagement = Build.Add<SceneManagement>("SceneManagement");
        // The chained assignment stores the fade image on SceneManagement and keeps it in a local
        // for the clip's lambda. The image is a child of SceneManagement's transform, so it
        // persists with that object.
        var fade = sceneManagement.fadeImage = Build.Image("Fade", sceneManagement.transform);
        // Alpha 1 means the screen starts fully black; only the fade clip's value sets the alpha
        // again.
        fade.color = new Color(0, 0, 0, 1);
        // In the clip below, (int)value truncates, so 2.7 counts as 2 and gives alpha 1, while 1
        // or 0 gives alpha 0.
        sceneManagement.anim = fade.gameObject.AddComponent<Animator>();
        // The fade clip: "fade" 2 darkens the screen and 1 clears it, each in half a second.
        sceneManagement.anim.AddClip("fade", 0.5f, value => fade.color = new Color(0, 0, 0, (int)value == 2 ? 1 : 0));

        var sound = Build.Add<SoundController>("SoundController");
        // Makes a child AudioSource under the SoundController with the given clip and loop flag.
        // ToolSound and BackgroundMusic are given no clip here.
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
        // The three 60-second background tracks are kept as a list, apart from the looping
        // BackgroundMusic source.
        sound.backgroundAudioClip = new List<AudioClip> { Build.Clip("Music1", 60), Build.Clip("Music2", 60), Build.Clip("Music3", 60) };
        sound.winAudioClip = Build.Clip("Win", 2);
        sound.LooseAudioClip = Build.Clip("Lose", 2);
        sound.coinAddClip = Build.Clip("CoinAdd", 1);
        sound.coinRemoveClp = Build.Clip("CoinRemove", 1);
        // Clips are appended in this order, so when SoundClip starts empty, Click is at index 0,
        // Razor at 1 and Shower at 8.
        foreach (var clip in new[] { "Click", "Razor", "Trimmer", "Scissor", "Towel", "Perfume", "Comb", "AfterShave", "Shower" })
            sound.SoundClip.Add(Build.Clip(clip, 1));

        // JsonUtility cannot read an array at the top of a JSON text, so the Levels text is parsed
        // into the LevelList wrapper and only its list is kept.
        Build.Add<LevelController>("LevelController").allLevelObjective = JsonUtility.FromJson<LevelList>(Resources.Load<TextAsset>("Levels").text).allLevelObjective;
        Build.Add<UnityInApp>("UnityInApp");
        Build.Add<AdMob>("AdMob");
        Build.Add<FacebookAudienceNetwork>("FacebookAudienceNetwork");
    }

    static void MainMenu()
    {
        // The singletons are built before the menu, on every main menu build.
        Singletons();
        var canvas = Build.Panel("MainMenuCanvas");
        var menu = canvas.gameObject.AddComponent<MainMenu>();
        menu.titleArt = Build.Image("TitleArt", canvas, false).gameObject;
        Build.Button("Play", canvas, menu, "PlayButtonClicked");
        Build.Button("FreeMode", canvas, menu, "FreeModeButtonClicked");
        Build.Button("Settings", canvas, menu, "SettingButtonClicked");
        var settings = Build.Panel("SettingsPanel", canvas);
        // menu.anim is the settings panel's Animator, not the canvas's.
        menu.anim = settings.gameObject.AddComponent<Animator>();
        // Each button gets a pair of sprites, for its on state and its off state.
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
        // This is the only scene here that keeps its EventSystem in a field (menu.eventSystem) and
        // passes false as the third argument.
        menu.eventSystem = Build.Add<EventSystem>("EventSystem", null, false).gameObject;

        var rate = Build.Add<RateApp>("RateApp");
        rate.goldenstarSprite = new Sprite("GoldenStar");
        // The chained assignment gives RateApp and MainMenu the same rate panel object.
        rate.ratePanel = menu.ratePanel = Build.Panel("RatePanel", rate.transform, false).gameObject;
        // Each star button passes its own number to RateStarOnclick, so Star3 calls it with 3. The
        // buttons are appended in order, so ratebuttons[i] holds star i + 1.
        for (int star = 1; star <= 5; star++) rate.ratebuttons.Add(Build.Button("Star" + star, rate.ratePanel.transform, rate, "RateStarOnclick", star));
        rate.sendMailPanel = Build.Panel("MailPanel", rate.transform, false).gameObject;
        rate.inputfieldMail = Build.Text("MailText", rate.sendMailPanel.transform);
        Build.Button("Send", rate.sendMailPanel.transform, rate, "SendButtonOnclick");
    }
    #endregion

    #region Level selection
    static void LevelSelection()
    {
        var canvas = Build.Panel("LevelSelectionCanvas");
        var selection = canvas.gameObject.AddComponent<LevelSelection>();
        selection.totalCoinText = Build.Text("Coins", canvas);
        Build.Button("Back", canvas, selection, "BackButtonClicked");
        Build.Button("Shop", canvas, selection, "ShopButtonClicked");
        Build.Button("GetCoin", canvas, selection, "GetCoin");
        Build.Button("UnlockAll", canvas, selection, "UnlockAllLevel");
        Build.Button("LockAll", canvas, selection, "LockAllLevel");
        var viewport = Build.Panel("Viewport", canvas);
        selection.viewport = viewport.gameObject;
        var scroller = viewport.gameObject.AddComponent<LevelSelectionScroller>();
        scroller.parent = Build.Panel("Pages", viewport);
        // Four pages; the loop below builds one page per item.
        scroller.noOfItems = 4;
        // Must equal the 1920 step used below for each page's anchoredPosition, so page 3 sits at
        // x 3840.
        scroller.gapBetweenChilds = 1920;
        scroller.scrollSpeed = 9600;
        // Both arrows call the same handler, told apart by the string argument "Left" or "Right".
        scroller.LeftArrow = Build.Button("Left", canvas, scroller, "ArrowButtonClicked", "Left");
        scroller.rightArrow = Build.Button("Right", canvas, scroller, "ArrowButtonClicked", "Right");
        // Ten levels a page; each button opens its level through the persistent LevelController.
        for (int page = 0; page < scroller.noOfItems; page++)
        {
            var row = Build.Panel("Page" + (page + 1), scroller.parent);
            row.anchoredPosition = new Vector2(1920 * page, 0);
            selection.parentOfLevel.Add(row.gameObject);
            // Page 0 holds levels 1 to 10 and page 3 holds 31 to 40, making 40 buttons in all.
            for (int level = page * 10 + 1; level <= page * 10 + 10; level++)
            {
                // The lambda must capture a per-iteration copy. The loop variable is shared, and
                // after page 0's loop it is 11, so every button on that page would open level 11.
                int number = level;
                // LevelController.instance is read at click time, so the main menu's
                // LevelController must already exist.
                Build.Button("Level" + level, row, null, null).onClick.AddListener(() => LevelController.instance.LevelButtonClicked(number));
            }
        }
        selection.scissorImage = Build.Image("Scissor", canvas).gameObject;
        Build.Add<EventSystem>("EventSystem");
    }
    #endregion

    #region Shop
    static void Shop()
    {
        var canvas = Build.Panel("ShopCanvas");
        var shop = canvas.gameObject.AddComponent<ShopController>();
        shop.totalCoinText = Build.Text("Coins", canvas);
        shop.overlay = Build.Panel("Overlay", canvas, false).gameObject;
        shop.nointerconnectionpanelGameobject = Build.Panel("NoConnection", canvas, false).gameObject;
        Build.Text("NoConnectionText", shop.nointerconnectionpanelGameobject.transform, "No internet connection");
        // packs and coins are parallel arrays: item i sells packs[i] for coins[i], so Coin_pack_2
        // is COIN_PACK_2 with 500 coins.
        string[] packs = { Utility.COIN_PACK_1, Utility.COIN_PACK_2, Utility.COIN_PACK_3 };
        int[] coins = { 200, 500, 1000 };
        for (int i = 0; i < packs.Length; i++) ShopItem("Coin_pack_" + (i + 1), canvas, packs[i], coins[i], false);
        // The video item uses the literal "WatchVideo" as its item name and is worth 50 coins.
        ShopItem("WatchVideo", canvas, "WatchVideo", 50, false);
        Build.Button("Back", canvas, shop, "BackButtonClicked");
        Build.Add<EventSystem>("EventSystem");
    }

    /// <summary>An item for sale with its Buy button: a coin pack in the shop (its price shown), or a tool
    /// bought with coins.</summary>
    static ShopItem ShopItem(string name, Transform parent, string itemName, int coins, bool withCoins)
    {
        var item = Build.Panel(name, parent).gameObject.AddComponent<ShopItem>();
        item.itemName = itemName;
        item.coinAmount = coins;
        item.buyUsingCoin = withCoins;
        item.coinText = Build.Text(name + "Coins", item.transform);
        // currencyText is set only for items bought with money; for coin-bought items it is left
        // unassigned here.
        if (!withCoins) item.currencyText = Build.Text(name + "Price", item.transform);
        Build.Button("Buy", item.transform, item, "Buy");
        return item;
    }
    #endregion

    #region Level intro and task list
    /// <summary>The main camera under its pivot, as every 3D scene has it.</summary>
    static Camera CameraRig(out GameObject pivot)
    {
        pivot = Build.Node("CameraPivot");
        // The pivot sits 10 units back on z.
        pivot.transform.position = new Vector3(0, 0, -10);
        var camera = Build.Add<Camera>("Main Camera", pivot.transform);
        // Unity's Camera.main finds the camera by the "MainCamera" tag.
        camera.gameObject.tag = "MainCamera";
        camera.gameObject.AddComponent<CinemachineBrain>();
        return camera;
    }

    static void Animation()
    {
        // The pivot is discarded; this scene does not use it.
        CameraRig(out _);
        var dolly = Build.Node("DollyCamera");
        dolly.AddComponent<CinemachineVirtualCamera>();
        dolly.AddComponent<CinemachineTrackedDolly>();
        dolly.AddComponent<DollyCamera>();
        // The intro Animator's clip is unnamed and 4 long; its lambda ignores the value it gets
        // and calls LoadLevelTask.
        var intro = Build.Add<AnimSceneController>("Intro");
        // The intro clip ends with its animation event, which calls LoadLevelTask.
        intro.gameObject.AddComponent<Animator>().AddClip("", 4, value => intro.LoadLevelTask());
    }

    static void LevelTask()
    {
        var canvas = Build.Panel("LevelTaskCanvas");
        var levelTask = canvas.gameObject.AddComponent<LevelTask>();
        levelTask.LevelText = Build.Text("LevelText", canvas);
        string[] labels = { "Beard cut", "Hair cut", "Beard wash" };
        for (int i = 0; i < labels.Length; i++)
        {
            // The label index is cast to TaskType, so labels[0] "Beard cut" goes with BeardCut. A
            // fourth label would be named "3Task", because an undefined enum value prints as its
            // number.
            string type = ((TaskType)i).ToString();
            var task = Build.Text(type + "Task", canvas, labels[i]).gameObject;
            // allTask, glowImagetask and taskDoneSign stay aligned by TaskType index. Each task's
            // glow and done texts are its children.
            levelTask.allTask.Add(task);
            levelTask.glowImagetask.Add(Build.Text(type + "Glow", task.transform, "current").gameObject);
            levelTask.taskDoneSign.Add(Build.Text(type + "Done", task.transform, "done").gameObject);
            // The task, its glow and its done sign all start inactive.
            foreach (var item in new[] { task, levelTask.glowImagetask[i], levelTask.taskDoneSign[i] }) item.SetActive(false);
        }
        Build.Button("Next", canvas, levelTask, "NextButtonOnClick");
        Build.Button("Back", canvas, levelTask, "BackButtonOnClick");
        Build.Add<EventSystem>("EventSystem");
    }
    #endregion
}
