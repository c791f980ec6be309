/*
 * Scrolls a row of level pages sideways by gapBetweenChilds per arrow click. counter holds the
 * page from 0 to noOfItems - 1. Start jumps to the page for the last unlocked level, and Update
 * slides the content toward targetPos until it arrives, then refreshes the arrows.
 */
using UnityEngine;
using UnityEngine.UI;
using static Utility;

public class LevelSelectionScroller : MonoBehaviour{

    public            RectTransform          parent;
    public            int                    noOfItems;
    public            float                  scrollSpeed;
    public            float                  gapBetweenChilds = 60;
    public            Button                 LeftArrow;
    public            Button                 rightArrow;
                      bool                   isMoving;
                      int                    counter;
                      Vector2                targetPos;
    
    private void   Start(){
        counter       = 0;
        TurnOverPage();
        EnableDisableButton();
    }

    void Update(){
        if(isMoving){
            // Moves at most scrollSpeed * deltaTime per frame; within 0.005 of the target the move
            // ends.
            parent.anchoredPosition  = Vector2.MoveTowards(parent.anchoredPosition, targetPos, Time.deltaTime*scrollSpeed);
            if(Vector2.Distance(parent.anchoredPosition, targetPos) < 0.005f){
                EnableDisableButton(); 
                isMoving            	       = false;
            }
        }
    }

    void EnableDisableButton(){
            // Arrows are disabled at the first and last page; this runs only when a move finishes.
            if(counter == 0){
                LeftArrow.interactable         = false;
                rightArrow.interactable        = true;
            }else if(counter == noOfItems - 1){
                LeftArrow.interactable         = true;
                rightArrow.interactable        = false;
            }else{
                LeftArrow.interactable         = true;
                rightArrow.interactable        = true;
            }
    }

    /// <summary>
    /// Any value other than "Left" moves right; the target is offset from the current position.
    /// Clicks during a move are ignored but still play the sound.
    /// </summary>
    public void ArrowButtonClicked(string arrowType){
        SoundController.instance.ButtonClickAudio();
        if(!isMoving){
            if(arrowType == "Left"){
                counter--;
                targetPos       = new Vector2(parent.anchoredPosition.x + gapBetweenChilds ,parent.anchoredPosition.y);
            }else{ 
                counter++; 
                targetPos       = new Vector2(parent.anchoredPosition.x - gapBetweenChilds , parent.anchoredPosition.y);
            }
            isMoving                           	= true;
        }
    }

    public void TurnOverPage(){
        // The highest threshold is checked first: a last unlocked level of 24 with gap 60 shifts
        // the content by 120 and sets counter to noOfItems - 2; below 11 nothing moves and counter
        // stays 0.
        if(PlayerPrefs.GetInt(LAST_UNLOCKED_LEVEL, 0) >= 31){
            parent.anchoredPosition    = new Vector2(parent.anchoredPosition.x - (gapBetweenChilds*3) , parent.anchoredPosition.y);
            counter                    = noOfItems - 1;
        }else if(PlayerPrefs.GetInt(LAST_UNLOCKED_LEVEL, 0) >= 21){
            parent.anchoredPosition    = new Vector2(parent.anchoredPosition.x - (gapBetweenChilds*2) , parent.anchoredPosition.y);
            counter                    = noOfItems - 2;
        }else if(PlayerPrefs.GetInt(LAST_UNLOCKED_LEVEL, 0) >= 11){
            parent.anchoredPosition    = new Vector2(parent.anchoredPosition.x - gapBetweenChilds , parent.anchoredPosition.y);
            counter                    = noOfItems - 3;
        }
        
    }
}
