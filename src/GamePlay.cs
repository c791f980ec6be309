/*
 * Runs the in-level UI for one grooming task. When GameManager reports that the dolly camera has
 * finished, the play panel appears, the task timer starts unless free mode is on, and tutorial
 * panels may show. Finishing, through the beard-wash event or a direct call, stops the timer and
 * records the time taken. If a HairToolController exists, it also records a pass or fail from the
 * tool's percentage, then captures a screenshot and loads the task-complete scene. Pause, resume,
 * menu and restart change Time.timeScale, and task panel zoom clicks are gated until
 * TaskPanelAnimComplete runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
    public GameObject colorChoosePanel;
    public Transform toolParentInUI;
    public List<GameObject> allTools;

    public GameObject gamePlayPanel;
    public GameObject tutorialPanel;
    public Animator handAnimator;

    public Timer timeScript;

    public GameObject tutorialFreeModePanel;

    public GameObject pausePanel;

    public Text levelNoText;

    public Image taskImage;

    public GameObject taskPanelOverlay;
    public Animator taskPanel;
    public bool isTaskPanelZoomedIn;
    public bool isTaskPanelAnimPlaying;

    public CanvasScaler canvasScaler;
    Vector2 nativeSize;

    /// <summary>
    /// The beard-wash subscription is made only if a ToolController instance already exists when
    /// this component is enabled.
    /// </summary>
    void OnEnable()
    {
        GameManager.instance.OnCompleteDollyCamera += ActivateUiPanel;
        if (ToolController.instance != null)
        {
            ToolController.instance.OnCompleteBeardWash += CompleteTask;
        }
    }

    // Use this for initialization
    void Awake()
    {
        Debug.LogError("当前界面  GamePlay");

        // Child Text objects are matched by object name, so renaming TaskCompletedText in the
        // scene means it is no longer hidden at load.
        Text[] allText = GetComponentsInChildren<Text>();

        for (int i = 0; i < allText.Length; i++)
        {
            Debug.LogError("GamePlay   text  position = " + i + "   name = " + allText[i].name + "     text = " + allText[i].text);
            if (allText[i].name == "TaskCompletedText")
            {
                allText[i].gameObject.SetActive(false);
            }
        }

        PlayerPrefs.SetString(Utility.LAST_STATE, Utility.GAME_PLAY);
    }

    // Use this for initialization
    void Start()
    {
        levelNoText.text = LevelController.instance.GetLevelNumber();

        // The sprite is loaded from Resources by the task's sprite name and assigned to both the
        // UI image and LevelController.currentTaskSprite, so a missing resource leaves both null.
        taskImage.sprite = LevelController.instance.currentTaskSprite = Resources.Load<Sprite>(LevelController.instance.currentTask.taskSpriteName);
    }

   /// <summary>
   /// Exactly one tool is active afterwards, and index must be within allTools or the last line
   /// throws.
   /// </summary>
   public void SelectTool(int index)
   {
        GameManager.instance.currentActivatedTools = index;
        for (int i = 0; i < allTools.Count; i++)
        {
            allTools[i].SetActive(false);
        }
        allTools[index].SetActive(true);
   }

    public void ActivateUiPanel()
    {
        Debug.Log("adasdlhaskdh");
        gamePlayPanel.SetActive(true);

        // Free mode runs without a timer and is reset to false here, so it lasts for one entry;
        // the free-mode tutorial is shown only while the PlayerPrefs flag is still 0.
        if (!LevelController.instance.freemode)
        {
            timeScript.StartTimer(LevelController.instance.currentTask.totalTime);
        }
        else
        {
            LevelController.instance.freemode = false;
            if (PlayerPrefs.GetInt(Utility.FreeMode1stTime, 0) == 0)
            {
                tutorialFreeModePanel.SetActive(true);
                PlayerPrefs.SetInt(Utility.FreeMode1stTime, 1);
            }
        }

        // Levels 1 and 5 show the tutorial panel whether or not free mode was on.
        if (LevelController.instance.currentLevelObjective.levelNumber == 1 || LevelController.instance.currentLevelObjective.levelNumber == 5)
        {
            tutorialPanel.SetActive(true);
        }
    }

    public void CloseColorPanel()
    {
        colorChoosePanel.GetComponent<Animator>().SetTrigger("ColorPanelClose");
        StartCoroutine(CloseColorCoroutine());
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the panel is deactivated 0.3 seconds after the close
    /// trigger only while Time.timeScale is above zero.
    /// </summary>
    IEnumerator CloseColorCoroutine()
    {
        yield return new WaitForSeconds(0.3f);
        colorChoosePanel.SetActive(false);
    }

    public void CompleteTask()
    {
        // Time scale is set back to 1 so that scaled waits and animations keep running after
        // completion.
        Time.timeScale = 1;
        timeScript.StopTimer();
        SoundController.instance.ButtonClickAudio();
        SoundController.instance.TimerSound(false);

        // Time taken is total time minus the time left, so a 60 second task with 15 seconds left
        // records 45.
        LevelController.instance.currentTask.timeTaken = LevelController.instance.currentTask.totalTime - timeScript.timeLeft;

        if (HairToolController.instance == null)
        {
            Debug.LogError("GamePlay  CompleteTask   if");
            GameManager.instance.TaskCompleted();
        }
        else
        {
            Debug.LogError("GamePlay  CompleteTask   else   ");
            // With a hair tool, a result below 0.75 is marked failed and anything at or above it
            // complete, so 0.74 fails and 0.75 passes; without one, GameManager.TaskCompleted
            // handles the outcome.
            LevelController.instance.currentTask.percentageDone = HairToolController.instance.CalculatingResult();
            if (LevelController.instance.currentTask.percentageDone < 0.75f)
            {
                Debug.LogError("GamePlay  CompleteTask   else   22");
                LevelController.instance.UpdateTaskStatus(Utility.FAILED);
            }
            else
            {
                Debug.LogError("GamePlay  CompleteTask   else   22");
                LevelController.instance.UpdateTaskStatus(Utility.COMPLETE);
            }
            GameManager.instance.DisableAllTool();
        }

        // The capture starts before the scene load is requested, and the capture itself first
        // waits for the end of the frame.
        StartCoroutine(TakeSnapShot());

        SceneManagement.instance.LoadScene(Utility.TASK_COMPLETE);
    }

    public void PauseButtonClicked()
    {
        Debug.LogError("刮胡子    GamePlay   点击暂停");
        SoundController.instance.ButtonClickAudio();
        pausePanel.SetActive(true);
        // Pausing freezes scaled time; the resume, menu and restart handlers each set it back to
        // 1.
        Time.timeScale = 0;
    }

    public void MenuButtonClicked()
    {
        Debug.LogError("刮胡子    GamePlay   点击菜单");
        SoundController.instance.ButtonClickAudio();
        Time.timeScale = 1;
        SceneManagement.instance.LoadScene(Utility.MAIN_MENU);
    }

    public void ResumeButtonClicked()
    {
        Debug.LogError("刮胡子    GamePlay   点击resume");
        SoundController.instance.ButtonClickAudio();
        Time.timeScale = 1;
        pausePanel.SetActive(false);
    }

    public void RestartButtonClicked()
    {
        Debug.LogError("刮胡子    GamePlay   点击restart");
        SoundController.instance.ButtonClickAudio();
        Time.timeScale = 1;
        SceneManagement.instance.LoadScene(Utility.GAME_PLAY);
    }

    public void TaskPanelClicked()
    {
        if (!isTaskPanelAnimPlaying)
        {
            // ZoomAmount becomes 1 (zoom in) when the panel is currently zoomed out and 0 when
            // zoomed in; further clicks are ignored until TaskPanelAnimComplete clears
            // isTaskPanelAnimPlaying.
            taskPanel.SetInteger("ZoomAmount", System.Convert.ToInt32(!isTaskPanelZoomedIn));
            isTaskPanelAnimPlaying = true;
            taskPanelOverlay.SetActive(true);

            if (TutorialController.instance != null)
            {
                // Clicking the panel during tutorial steps 1, 11 or 12 calls TaskTutorials.
                if(TutorialController.instance.tutorialstep == 11 || TutorialController.instance.tutorialstep == 1 || TutorialController.instance.tutorialstep== 12)
                {
                    TutorialController.instance.TaskTutorials();
                }
            }
        }
    }

    public void TaskPanelAnimComplete()
    {
        isTaskPanelAnimPlaying = false;
        // The zoom state flips only when the animation ends, and the overlay then stays active
        // only while the panel is zoomed in.
        taskPanelOverlay.SetActive(isTaskPanelZoomedIn = !isTaskPanelZoomedIn);
    }

    IEnumerator TakeSnapShot()
    {
        timeScript.timeUpPanel.SetActive(false);
        gamePlayPanel.SetActive(false);
        // Pixels are read after the frame renders, so the shot is taken without the hidden time-up
        // and play panels.
        yield return new WaitForEndOfFrame();
        // The full screen is read into an RGB24 texture without mipmaps and turned into a
        // centre-pivoted sprite that is handed to SceneManagement.
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);

        screenTexture.Apply();
        Sprite screenSprite = Sprite.Create(screenTexture, new Rect(0f, 0f, screenTexture.width, screenTexture.height), new Vector2(.5f, .5f));

        SceneManagement.instance.screenShotImage = screenSprite;
    }

}
