/*
 * Steps a horizontal row of items one slot per arrow click and animates the container toward the
 * new slot each frame. ArrowButtonClicked sets the counter and the target position. Update moves
 * the container until it arrives, then refreshes which arrows can be clicked and, at certain
 * counters, advances or closes tutorial panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollController : MonoBehaviour
{
    #region Public Variables
    public RectTransform parent;
    public int noOfItems;
    public float gapBetweenChilds = 60f;
    public float scrollSpeed;
    public Button LeftArrow;
    public Button rightArrow;
    #endregion

    #region Private Variables
    private bool isMoving;
    /// <summary>
    /// This is the index of the item in view, expected to stay between 0 and noOfItems - 1.
    /// </summary>
    private int counter;
    private Vector2 targetPos;
    #endregion

    #region Callbacks
    void Start()
    {
        counter = 0;
        EnableDisableButton();
    }

    void Update()
    {
        if (isMoving)
        {
            // The container moves at scrollSpeed units per second, so with scrollSpeed 300 and a
            // 60 unit gap one step takes 0.2 seconds.
            parent.anchoredPosition = Vector2.MoveTowards(parent.anchoredPosition, targetPos, Time.deltaTime * scrollSpeed);

            if (Vector2.Distance(parent.anchoredPosition, targetPos) < 0.005f)
            {
                EnableDisableButton();
                isMoving = false;

                // Reaching item 3 advances the guided tutorial only while it is at step 13, and
                // reaching item 7 closes the free-mode tutorial panel.
                if (counter == 3)
                {
                    if (TutorialController.instance != null && TutorialController.instance.tutorialstep == 13)
                    {
                        TutorialController.instance.TaskTutorials();
                    }
                }
                if (counter == 7)
                {
                    if (TutorialFreeMode.instance != null)
                    {
                        TutorialFreeMode.instance.CloseTutorailpanel();
                    }
                }
            }
        }
    }
    #endregion

    #region Private Methods
    private void EnableDisableButton()
    {
        if (counter == 0)
        {
            LeftArrow.interactable = false;
            rightArrow.interactable = true;
        }
        else if (counter == noOfItems - 1)
        {
            LeftArrow.interactable = true;
            rightArrow.interactable = false;
        }
        else
        {
            LeftArrow.interactable = true;
            rightArrow.interactable = true;
        }
    }
    #endregion

    #region Public Methods
    public void ArrowButtonClicked(string arrowType)
    {
        SoundController.instance.ButtonClickAudio();

        // Clicks during a move are ignored, so each target is one gap from where the container
        // came to rest. With a gap of 60 and x at 0, a right click sets counter to 1 and targets
        // -60.
        if (!isMoving)
        {
            // Any arrowType other than "Left" moves right.
            if (arrowType == "Left")
            {
                counter--;
                targetPos = new Vector2(parent.anchoredPosition.x + gapBetweenChilds, parent.anchoredPosition.y);
            }
            else
            {
                counter++;
                targetPos = new Vector2(parent.anchoredPosition.x - gapBetweenChilds, parent.anchoredPosition.y);
            }

            isMoving = true;
        }
    }
    #endregion
}
