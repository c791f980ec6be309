/*
 * Shows the result screen for the finished task: the screenshot, level number, task picture and a
 * pass or fail state. It then animates accuracy, time taken and coins through a chain of
 * coroutines, MoveAccuracy to TimerAnim to CoinAnim to MoveCoinAnim. The chain ends by adding the
 * coins to the saved total and enabling the bottom buttons. Returning from the shop skips the
 * chain and fills the values in directly. The task data comes from LevelController, which OnEnable
 * caches before Start uses it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaskComplete : MonoBehaviour
{
    public Image screenShotImage, taskDefaultFaceImage, taskImage;
    public Text levelNoText, taskStatusText, totalCoinText, accuracyText;
    public Image accuracyImage;
    public Text timeTaken, coinEarned;
    public GameObject nextButton, coinEarnedObj;
    public Text coinearnedButtonText;
    public GameObject congratulationPanel;
    public GameObject downPanel;
    public List<Button> downPanelButtons;
    public Sprite[] defaultFace;
    private int totalCoin;
    /// <summary>
    /// Every assignment updates the on-screen total and writes it to PlayerPrefs at once.
    /// </summary>
    public int TotalCoin
    {
        get { return totalCoin; }
        set
        {
            totalCoin = value;
            totalCoinText.text = totalCoin.ToString();
            PlayerPrefs.SetInt(Utility.COIN, totalCoin);
        }
    }
    public Transform coinAnimation;
    public Transform coinlooseAnimation;
    public float speed = 35f;

    LevelController mLevelController;
    void OnEnable()
    {
        mLevelController = LevelController.instance;
    }

    void Start()
    {
        RectTransform rect = screenShotImage.GetComponent<RectTransform>();
        // Width is fixed at 852 and height follows the screen aspect. On a 1080 by 1920 screen the
        // height is 852 * 1920 / 1080, about 1514.7.
        rect.sizeDelta = new Vector2(852, 852 * (Screen.height * 1.0f) / (Screen.width * 1.0f));

        screenShotImage.sprite = SceneManagement.instance.screenShotImage;

        TotalCoin = PlayerPrefs.GetInt(Utility.COIN, 0);

        // The bottom buttons stay off until the coin animation ends or SetValueWithNoAnimation
        // runs.
        foreach (var item in downPanelButtons)
        {
            item.interactable = false;
        }
        SetParameter();
    }

    private void SetParameter()
    {
        levelNoText.text = mLevelController.GetLevelNumber();
        taskImage.sprite = mLevelController.currentTaskSprite;
        // The task type's integer value indexes defaultFace, so the array needs one sprite per
        // type, in enum order.
        taskDefaultFaceImage.sprite = defaultFace[(int)mLevelController.currentTask.taskType];
        EnableDisableComponent(mLevelController.currentTask.status);
    }

    private void EnableDisableComponent(string status)
    {
        if (status == Utility.COMPLETE)
        {
            SoundController.instance.WinPlaySoud();
            nextButton.SetActive(true);
            coinEarnedObj.SetActive(true);
            taskStatusText.text = "Task Completed";
            // CheckLevelComplete is reached only for a completed task.
            mLevelController.CheckLevelComplete();
        }
        else
        {
            SoundController.instance.looseplaysound();
            nextButton.SetActive(false);
            taskStatusText.text = "Task Failed";
            coinearnedButtonText.text = "Coin lost";
        }

        // When lastState is the shop, the animations are skipped. SetValueWithNoAnimation never
        // changes TotalCoin, so this path adds no coins.
        if (SceneManagement.instance.lastState != Utility.SHOP)
        {
            StartCoroutine(MoveAccuracy(mLevelController.currentTask.percentageDone));
        }
        else
        {
            SetValueWithNoAnimation();
        }
    }
    public void PlayCoinSound()
    {
        if (mLevelController.currentTask.status == Utility.COMPLETE)
        {
            SoundController.instance.CoinAddSound();
        }
        else
        {
            SoundController.instance.CoinRemoveSound();
        }
    }

    /// <summary>
    /// The result is a base score times a PlayerPrefs multiplier, integer-divided by 19. A
    /// completed task scores percentageDone * 10 plus tenths of totalTime left, each truncated. A
    /// base of 15 with the default multiplier 60 gives 15 * 60 / 19 = 47. A failed task gives -5 *
    /// 60 / 19, which truncates toward zero to -15.
    /// </summary>
    public int EarnedCoin()
    {
        if (mLevelController.currentTask.status == Utility.COMPLETE)
        {
            if (mLevelController.currentTask.percentageDone == 1 && mLevelController.currentTask.timeTaken < mLevelController.currentTask.totalTime * 2)
            {
                int coin = (int)(mLevelController.currentTask.percentageDone * 10) +
                            (int)((mLevelController.currentTask.totalTime - mLevelController.currentTask.timeTaken) /
                            mLevelController.currentTask.totalTime * 10);

                var multiplier = PlayerPrefs.GetInt("mult", 60);
                coin = coin * multiplier / 19;
                return coin;
            }
            else
            {
                int coin = (int)(mLevelController.currentTask.percentageDone * 10) +
                            (int)((mLevelController.currentTask.totalTime - mLevelController.currentTask.timeTaken) /
                            mLevelController.currentTask.totalTime * 10);

                var multiplier = PlayerPrefs.GetInt("mult", 60);
                coin = coin * multiplier / 19;
                return coin;
            }
        }
        else
        {
            var multiplier = PlayerPrefs.GetInt("mult", 60);
            return -5 * multiplier / 19;
        }
    }

    public void MenuButtonClicked()
    {
        SoundController.instance.ButtonClickAudio();
        SoundController.instance.BackgroundMusicPlay();
        SceneManagement.instance.LoadScene(Utility.MAIN_MENU);
    }

    public void RePlayButtonClicked()
    {
        SoundController.instance.ButtonClickAudio();
        SoundController.instance.BackgroundMusicPlay();
        SceneManagement.instance.LoadScene(Utility.GAME_PLAY);
    }

    public void NextButtonClicked()
    {
        SoundController.instance.ButtonClickAudio();
        SoundController.instance.BackgroundMusicPlay();
        mLevelController.NextButtonClicked();
    }
    public void ShopButtonClicked()
    {
        SoundController.instance.ButtonClickAudio();
        PlayerPrefs.SetString(Utility.LAST_STATE, Utility.TASK_COMPLETE);
        SceneManagement.instance.LoadScene(Utility.SHOP);
    }
    IEnumerator MoveCoinAnim(int coinValue)
    {
        var _end = new Vector3(60, 40, coinAnimation.position.z);
        // Moves the coin icon toward world point (60, 40) at speed units per second, keeping its
        // z, and stops once it is within 1 unit.
        while (Vector3.Distance(coinAnimation.position, _end) > 1f)
        {

            coinAnimation.position = Vector3.MoveTowards(coinAnimation.position,
            _end, speed * Time.deltaTime);

            yield return null;
        }
        yield return null;
        coinAnimation.gameObject.SetActive(false);
        // Adds the earned or lost coins, and each write is saved. A negative total is clamped to 0
        // and saved again.
        TotalCoin += coinValue;
        if (TotalCoin < 0)
        {
            TotalCoin = 0;
        }

        foreach (var item in downPanelButtons)
        {
            item.interactable = true;
        }

        CongoPageEnable();
    }

    IEnumerator MoveAccuracy(float accuracyValue)
    {
        float counter = 0;
        // The fill steps by 0.05 each frame. For 0.8 it shows 0, 0.05 and so on up to about 0.8,
        // then the value is set exactly, because float steps can miss it.
        while (counter <= accuracyValue)
        {
            accuracyImage.fillAmount = counter;
            accuracyText.text = (100 * accuracyImage.fillAmount).ToString("00") + " %";
            counter += 0.05f;
            yield return null;
        }

        accuracyImage.fillAmount = accuracyValue;
        accuracyText.text = (100 * accuracyImage.fillAmount).ToString("00") + " %";

        StartCoroutine(TimerAnim(mLevelController.currentTask.timeTaken));
    }

    IEnumerator TimerAnim(float timeValue)
    {
        float timeLeft = 0f;
        string minutes = string.Empty;
        string seconds = string.Empty;
        while (timeLeft < timeValue)
        {
            // Each frame adds timeValue times deltaTime, so the count reaches timeValue in about
            // one second whatever its size. A time of zero skips the loop.
            timeLeft += (timeValue * Time.deltaTime);
            minutes = ((int)(timeLeft / 60)).ToString("00");
            seconds = ((int)(timeLeft % 60)).ToString("00");
            timeTaken.text = minutes + ":" + seconds;
            yield return null;
        }

        // Final text, for example "01 : 15" for 75 seconds.
        minutes = ((int)(timeValue / 60)).ToString("00");
        seconds = ((int)(timeValue % 60)).ToString("00");
        timeTaken.text = minutes + " : " + seconds;

        int earnedCoin = EarnedCoin();

        StartCoroutine(CoinAnim(earnedCoin));
    }

    IEnumerator CoinAnim(int coinValue)
    {
        int counter = 0;
        // Counting steps are a fifth of the value, but at least 1. For 63 the display shows 0, 12,
        // 24, 36, 48 and 60, then the exact 63. A negative value skips the loop, and its absolute
        // value is shown, for example 15 for -15.
        int speed = Mathf.Max(1, coinValue / 5);
        if (mLevelController.currentTask.status == Utility.COMPLETE)
        {
            coinAnimation.gameObject.SetActive(true);
            SoundController.instance.CoinAddSound();
        }
        else
        {
            coinlooseAnimation.gameObject.SetActive(true);
            SoundController.instance.CoinRemoveSound();
        }
        while (counter <= coinValue)
        {
            coinEarned.text = counter.ToString();
            counter += speed;
            yield return null;
        }
        coinEarned.text = Mathf.Abs(coinValue).ToString();

        StartCoroutine(MoveCoinAnim(coinValue));
    }

    private void CongoPageEnable()
    {
        // The panel needs GAMECOMPLETE at 0 or 1, level 40, and its last task completed, where
        // taskCounter + 1 equals the task count. GAMECOMPLETE is then set to 2, so later calls
        // skip the panel.
        if (PlayerPrefs.GetInt(Utility.GAMECOMPLETE, 0) == 0 || PlayerPrefs.GetInt(Utility.GAMECOMPLETE, 0) == 1)
        {
            if (mLevelController.currentLevelObjective.levelNumber == 40)
            {
                if (mLevelController.currentLevelObjective.allTask.Count == mLevelController.taskCounter + 1)
                {
                    if (mLevelController.currentTask.status == Utility.COMPLETE)
                    {
                        PlayerPrefs.SetInt(Utility.GAMECOMPLETE, 2);
                        congratulationPanel.SetActive(true);
                    }

                }
            }
        }
    }
    public void OkButtonClicked()
    {
        congratulationPanel.SetActive(false);
    }

    #region SHOP
    private void SetValueWithNoAnimation()
    {
        accuracyImage.fillAmount = mLevelController.currentTask.percentageDone;
        accuracyText.text = (100 * accuracyImage.fillAmount).ToString("00") + " %";
        string minutes = ((int)(mLevelController.currentTask.timeTaken / 60)).ToString("00");
        string seconds = ((int)(mLevelController.currentTask.timeTaken % 60)).ToString("00");
        timeTaken.text = minutes + " : " + seconds;
        // Only a completed task shows its coin amount here; for a failed task, coinEarned keeps
        // its current text.
        if (mLevelController.currentTask.status == Utility.COMPLETE)
        {
            int earnedCoin = EarnedCoin();
            coinEarned.text = earnedCoin.ToString();
        }
        foreach (var item in downPanelButtons)
        {
            item.interactable = true;
        }
    }
    #endregion
}
