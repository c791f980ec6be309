/*
 * Drives the main menu scene. At start it hides the share, rate, more-games and shop objects and
 * restores the sound and music toggles from PlayerPrefs. It shows the title art after a delay and
 * routes button presses to SoundController, SceneManagement and LevelController. Escape opens or
 * closes a quit dialog that pauses the game through Time.timeScale. The settings panel is animated
 * behind a lock that ignores clicks while the animation plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Animator anim;
    public Animation animclip;
    public Sprite[] musicSprite;
    public Sprite[] soundSprite;
    public Button soundButton, musicButton;
    /// <summary>
    /// Tracks whether settings are open; it is flipped only after PlayAnimation has already sent
    /// the old value to the animator.
    /// </summary>
    bool isSettingPanelOpen = false;
    public GameObject titleArt;
    public GameObject quitCanvas;
    public GameObject ratePanel;
    public GameObject eventSystem;


    public bool canClickSetting = true;
    /// <summary>
    /// Seconds the settings lock lasts; PlayAnimation waits this long before clearing it.
    /// </summary>
    float animLength = 1;
    private void OnEnable()
    {
        // The coroutine starts again on every enable, so the title art and event system appear one
        // second after each enable.
        StartCoroutine(EnableTitleArt());
    }
    void Start()
    {
        // Logs the name of each child button.
        foreach (var item in GetComponentsInChildren<Button>())
        {
            Debug.Log("刮胡子 " + item.name);
        }

        GameObject.Find("Share").SetActive(false);
        GameObject.Find("Rate").SetActive(false);
        GameObject.Find("MoreGames").SetActive(false);
        GameObject.Find("Shop").SetActive(false);

        // A stored -1 means the key was never written, so the first run records 1 for sound.
        if (PlayerPrefs.GetInt(Utility.Sound, -1) == -1)
        {
            PlayerPrefs.SetInt(Utility.Sound, 1);
        }
        // The stored flag goes into isSoundOn inverted, before SoundButtonClicked is called. A
        // stored 1 gives false here, so the sprite at index 0 is shown at that moment.
        SoundController.instance.isSoundOn = !System.Convert.ToBoolean(PlayerPrefs.GetInt(Utility.Sound));
        soundButton.image.sprite = soundSprite[System.Convert.ToInt32(SoundController.instance.isSoundOn)];
        SoundController.instance.SoundButtonClicked();

        if (PlayerPrefs.GetInt(Utility.Music, -1) == -1)
        {
            PlayerPrefs.SetInt(Utility.Music, 1);
        }
        SoundController.instance.isMusicOn = !System.Convert.ToBoolean(PlayerPrefs.GetInt(Utility.Music));
        musicButton.image.sprite = musicSprite[System.Convert.ToInt32(SoundController.instance.isMusicOn)];
        SoundController.instance.MusicButtonClicked();

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape toggles the dialog. An open dialog is closed and time resumes at scale 1;
            // otherwise the dialog opens and scaled time freezes at scale 0.
            if (quitCanvas.activeInHierarchy)
            {
                quitCanvas.SetActive(false);
                Time.timeScale = 1;
            }

            else
            {
                quitCanvas.SetActive(true);
                Time.timeScale = 0;
            }
        }
    }

    #region 
    public void YesButtonClicked()
    {
        SoundController.instance.ButtonClickAudio();
        Application.Quit();
    }
    public void NoButtonClicked()
    {
        SoundController.instance.ButtonClickAudio();
        quitCanvas.SetActive(false);
        Time.timeScale = 1;
    }

    public void PlayButtonClicked()
    {
        SoundController.instance.ButtonClickAudio();
        SceneManagement.instance.LoadScene(Utility.LEVEL_SELECTION);
    }

    /// <summary>
    /// Free mode plays on the last unlocked level, whose objective and first task its scripts read.
    /// </summary>
    public void FreeModeButtonClicked()
    {
        SoundController.instance.ButtonClickAudio();
        // Free mode starts again from the first task of the chosen level.
        LevelController.instance.taskCounter = 0;
        LevelController.instance.currentLevelObjective = LevelController.DeepCopy<LevelObjective>(LevelController.instance.allLevelObjective[PlayerPrefs.GetInt(Utility.LAST_UNLOCKED_LEVEL, 1) - 1]);
        LevelController.instance.currentTask = LevelController.instance.currentLevelObjective.allTask[0];
        SceneManagement.instance.LoadScene(Utility.FREE_MODE);
    }

    /// <summary>
    /// 购物按钮
    /// </summary>
    public void ShopButtonClicked()
    {
        SoundController.instance.ButtonClickAudio();
        PlayerPrefs.SetString(Utility.LAST_STATE, Utility.MAIN_MENU);
        SceneManagement.instance.LoadScene(Utility.SHOP);
    }

    /// <summary>
    /// 设置按钮
    /// </summary>
    public void SettingButtonClicked()
    {
        if (canClickSetting)
        {
            SoundController.instance.ButtonClickAudio();
            // Only PlayAnimation clears the lock, after animLength seconds, so clicks during the
            // animation are ignored. WaitForSeconds uses scaled time, so while Time.timeScale is 0
            // the lock stays set.
            canClickSetting = false;
            StartCoroutine(PlayAnimation());
            isSettingPanelOpen = !isSettingPanelOpen;
        }
    }

    IEnumerator PlayAnimation()
    {
        // StartCoroutine runs this coroutine up to its first yield, so this line reads the flag
        // before it flips. A closed panel therefore sends 1, which opens it.
        anim.SetInteger("isOpen", System.Convert.ToInt32(!isSettingPanelOpen));
        yield return new WaitForSeconds(animLength);
        canClickSetting = true;
    }

    IEnumerator EnableTitleArt()
    {
        // The event system is activated together with the title art, so UI input through it only
        // begins after this one-second wait.
        yield return new WaitForSeconds(1f);
        titleArt.SetActive(true);
        eventSystem.SetActive(true);
    }

    public void RateButtonClicked()
    {
        SoundController.instance.ButtonClickAudio();
    }
    public void MoreGamesButtonClicked()
    {
        SoundController.instance.ButtonClickAudio();
    }

    public void MusicButtonClicked()
    {
        SoundController.instance.ButtonClickAudio();
        // The sprite index comes from isMusicOn as it is before MusicButtonClicked runs: false
        // picks index 0 and true picks index 1.
        musicButton.image.sprite = musicSprite[System.Convert.ToInt32(SoundController.instance.isMusicOn)];
        SoundController.instance.MusicButtonClicked();
    }

    public void SoundButtonClicked()
    {
        SoundController.instance.ButtonClickAudio();
        soundButton.image.sprite = soundSprite[System.Convert.ToInt32(SoundController.instance.isSoundOn)];
        SoundController.instance.SoundButtonClicked();
    }

    IEnumerator NewRatePanelArriving()
    {
        yield break;
    }
    #endregion
}
