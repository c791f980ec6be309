/*
 * Runs a one-time tutorial overlay step by step. Start shows the first step, and each later call
 * to TaskTutorials, made from other scripts through the static instance, shows the next hint and
 * advances tutorialstep. Step 0 goes to 11. After that, level 5 follows steps 12 to 14, while
 * other levels follow steps 1 to 5, and step 5 starts the EndTutorial coroutine. Each step moves
 * the hint text, sets the hand animator's "tutorialStep" integer and changes which buttons and
 * overlay raycasts are live.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no duplicate check, so the last TutorialController to wake is the one
    /// other scripts reach.
    /// </summary>
    public static TutorialController instance;

    /// <summary>
    /// Current tutorial state; values with no branch in TaskTutorials, such as 6 and 15, make
    /// further calls do nothing.
    /// </summary>
    public int tutorialstep;

    public GameObject handImage;

   
    /// <summary>
    /// Indexed by position: index 0 is the task button lifted into the overlay, 1 the tool hint of
    /// step 2, and 4 and 5 the hints of the level 5 path.
    /// </summary>
    public List<GameObject> gamePalyButtons;
    /// <summary>
    /// Needs at least ten entries, since step 1 restyles buttons[9].
    /// </summary>
    public List<Button> buttons;

    public Animator handAnimator;

    public GameObject leftPanel;
    public GameObject taskpanel;
    public Text tutorialText;

    void Awake()
    {
        instance = this;
    }
    
    // Start is called before the first frame update
    void Start()
    {
        tutorialstep = 0;
        TaskTutorials();
    }

    /// <summary>
    /// Runs only the branch for the current step and then sets the value the next call will use, so
    /// each call shows one step.
    /// </summary>
    public void TaskTutorials()
    {
        if (tutorialstep == 0)
        {
            // Reparenting the task button under the overlay and making it the first child lets it
            // draw above the overlay's own image but beneath the hand and text, so it stays
            // visible during the hint.
            gamePalyButtons[0].transform.SetParent(transform);
            gamePalyButtons[0].transform.SetAsFirstSibling();
            gamePalyButtons[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-6.37866f, -27);

            handImage.SetActive(true);
            handAnimator.SetInteger("tutorialStep", 0);
            tutorialstep = 11;
            tutorialText.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
            tutorialText.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
            tutorialText.GetComponent<RectTransform>().anchoredPosition = new Vector2(841, 0);
            tutorialText.text = "Tap To Check Your Task";
        }
        else if (tutorialstep == 11)
        {
           
            handImage.SetActive(true);
            handAnimator.SetInteger("tutorialStep", 11);
            // Level 5 takes the tool-search path from step 12; any other level continues with the
            // swipe, tool and razor steps from step 1.
            if (LevelController.instance.currentLevelObjective.levelNumber == 5)
            {
                tutorialstep = 12;
            }
            else
            {
                tutorialstep = 1;

            }
            tutorialText.text = "Ok ! Got It";

        }
        else if (tutorialstep == 1)
        {
            // Returns the task button to the left panel at its in-game position, undoing the step
            // 0 lift.
            gamePalyButtons[0].transform.SetParent(leftPanel.transform);

            gamePalyButtons[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-966, 27);
            tutorialstep++;
            tutorialText.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
            tutorialText.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            tutorialText.GetComponent<RectTransform>().anchoredPosition = new Vector2(3, 185);
            tutorialText.text = "Swipe To Rotate The Face";
            handAnimator.SetInteger("tutorialStep", 1);
            // Turning off the overlay's raycasts lets swipes reach the game beneath it, while
            // every button is disabled so the swipe is the only action left.
            this.GetComponent<Image>().raycastTarget = false;
            foreach(Button button in buttons)
            {
                button.interactable = false;
            }
            Debug.Log("ajksdkadhjasdgjgjgad");
            // ColorBlock is a struct, so it is copied, edited and assigned back; the white
            // disabled color keeps buttons[9] looking normal while it cannot be pressed.
            ColorBlock colorBlock = buttons[9].colors;
                colorBlock.disabledColor = Color.white;
                buttons[9].colors = colorBlock;
        }
        else if (tutorialstep == 2)
        {
            tutorialText.GetComponent<RectTransform>().anchoredPosition = new Vector2(3, -268);
            tutorialText.text = "Take Your Tool";
            this.GetComponent<Image>().raycastTarget = true;
            handAnimator.SetInteger("tutorialStep", 2);
            gamePalyButtons[1].SetActive(true);
            tutorialstep++;

        }
        else if (tutorialstep == 3)
        {
            foreach (Button button in buttons)
            {
                button.interactable = false;
            }
            tutorialText.GetComponent<RectTransform>().anchoredPosition = new Vector2(-374, -180);
            tutorialText.text = "Drag The Razor To Shave";
            gamePalyButtons[1].SetActive(false);
            this.GetComponent<Image>().raycastTarget = false;
            handAnimator.SetInteger("tutorialStep", 3);
            tutorialstep++;
        }
        else if (tutorialstep == 4)
        {
            tutorialText.GetComponent<RectTransform>().anchoredPosition = new Vector2(110, -356);
            tutorialText.text = "Double Tap On The Razor To Flip";
            Debug.Log(".......4.......");
            // The step advances only once GameManager's done button is interactable; a call made
            // before then repeats the hint, disables the buttons again and leaves tutorialstep at
            // 4.
            if (GameManager.instance.doneButton.interactable)
            {
                handAnimator.SetInteger("tutorialStep", 4); tutorialstep++;
            }
            foreach (Button button in buttons)
            {
                button.interactable = false;
            }
            
        }
        else if (tutorialstep == 5)
        {
            Debug.Log(".......///.......");

                tutorialText.text = string.Empty;
                this.gameObject.GetComponent<Image>().enabled = false;
                handAnimator.SetInteger("tutorialStep", 5);

                buttons[0].interactable = false;
                tutorialstep++;
                // Started by name, so renaming EndTutorial breaks this call without a compile
                // error.
                StartCoroutine("EndTutorial");
          

        }

        else if(tutorialstep == 12)
        {
            
            handAnimator.SetInteger("tutorialStep", 12);
            gamePalyButtons[0].transform.SetParent(leftPanel.transform);

            gamePalyButtons[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-966, 27);
            gamePalyButtons[4].SetActive(true);
            tutorialText.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
            tutorialText.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            tutorialText.GetComponent<RectTransform>().anchoredPosition = new Vector2(3, -268);
            tutorialText.text = "tap on arrow to search perfect tool for this task";
            tutorialstep++;

        }
        else if (tutorialstep==13)
        {
            tutorialText.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
            tutorialText.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            tutorialText.GetComponent<RectTransform>().anchoredPosition = new Vector2(3, -268);
            tutorialText.text = "Take Your Tool";
            gamePalyButtons[4].SetActive(false);
            gamePalyButtons[5].SetActive(true);
            handAnimator.SetInteger("tutorialStep", 13);
            tutorialstep++;
        }
        else if (tutorialstep==14)
        {
            // Last step of the level 5 path: it re-enables every button except buttons[3] and
            // hides the overlay, leaving tutorialstep at 15.
            tutorialText.text = string.Empty;
            foreach(Button button in buttons)
            {
                button.interactable = true;
            }
            buttons[3].interactable = false;
            this.gameObject.SetActive(false);
            tutorialstep++;
        }
    }
    /// <summary>
    /// Closing sequence after step 5. It waits 6 seconds, then shows the time-limit message while
    /// the overlay blocks input for 7 seconds, then re-enables every button except buttons[0] and
    /// hides the overlay. WaitForSeconds uses scaled time, so a zero timeScale stalls it.
    /// </summary>
    IEnumerator EndTutorial()
    {
        yield return new WaitForSeconds(6f);
        
        foreach (Button button in buttons)
        {
            button.interactable = false;
        }
        handAnimator.SetInteger("tutorialStep", 6);

        handImage.SetActive(true);
        foreach (Button button in buttons)
        {
            button.interactable = false;
        }
        tutorialText.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 1);
        tutorialText.text = "Finish Your Task Before Time's Up";
       this.gameObject.GetComponent<Image>().enabled = true;
       this.gameObject.GetComponent<Image>().raycastTarget = true;
        yield return new WaitForSeconds(7f);

        foreach (Button button in buttons)
        {
            button.interactable = true;
        }
        buttons[0].interactable = false;
        this.gameObject.SetActive(false);
    }
}
