/*
 * Counts down a level timer once StartTimer is called and shows minutes and seconds every frame.
 * At fifteen seconds it starts a warning sound and animation; at zero it shows the time-up panel
 * and freezes the game. StopTimer pauses the countdown without resetting timeLeft.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
    public float timeLeft = 60;
    public Text timerText;
    public GameObject timeUpPanel;

    private bool playAnimOnce = false;
    private bool canStart = false;
    public Animator timeUpAnim;

    // Update is called once per frame
        void Update()
        {
        
        if (canStart && timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            // The whole seconds are split into minutes and seconds, e.g. 75.4 gives 01:15.
            string minutes = ((int)timeLeft / 60).ToString("00");
            string seconds = ((int)(timeLeft % 60)).ToString("00");
            timerText.text = minutes + ":" + seconds;

            // playAnimOnce stops the warning from restarting every frame. StartTimer does not
            // clear it, so a later run won't warn again.
            if (timeLeft <= 15 && !playAnimOnce)
            {
                    SoundController.instance.TimerSound(true);
                    timeUpAnim.SetBool("TimeUp", true);
                    playAnimOnce = true;
            }
            if (timeLeft <= 0)
            {
                    SoundController.instance.TimerSound(false);
                    SoundController.instance.StopAudioSourceForSound(false);
                    Debug.Log("GameOver");
                    canStart = false;
                    timeUpPanel.SetActive(true);
                    if(TutorialController.instance != null)
                    {
                        TutorialController.instance.gameObject.SetActive(false);
                    }
                    // A timeScale of zero halts time-based play, so something else must restore it
                    // before play can resume.
                    Time.timeScale = 0f;
                    GameManager.instance.currentSelectedTools = Utility.Tool.NONE;
            }
        }

        }

    public void StartTimer(float totalTime)
    {
        timeLeft = totalTime;
        canStart = true;
    }

    public void StopTimer()
    {
        canStart = false;
    }
}
