/*
 * Keeps level and task progress across scenes in one persistent instance. A level button
 * deep-copies the chosen LevelObjective and loads its first task. Tasks report their result
 * through UpdateTaskStatus. NextButtonClicked moves on to the next task or back to level
 * selection, and CheckLevelComplete unlocks the next level in PlayerPrefs after the last task.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using static Utility;

public class LevelController : MonoBehaviour {
    
    #region Variables
    public static LevelController  instance;
    public List<LevelObjective>    allLevelObjective;
    public LevelObjective          currentLevelObjective;
    public Task                    currentTask;
    public int                     taskCounter;
    public bool                    freemode;
    public Sprite                  currentTaskSprite;
    public List<BeardDetails>      currentBeardForBeardWash;
    #endregion

    #region UnityFunctions
    void        Awake(){ 
        // A later copy, for example from a reloaded scene, destroys itself so the first instance
        // and its state survive.
        if(instance != null && instance != this){
            Destroy(gameObject); 
        }else{
            instance     = this;
            DontDestroyOnLoad(gameObject);
            Application.targetFrameRate =60;
            // The key is LEVEL_NUMBER followed by a level number; level 1 is always marked
            // unlocked.
            PlayerPrefs.SetInt(LEVEL_NUMBER+1, 1);
        }
    }
   
    #endregion

    public void LevelButtonClicked(int index){
        taskCounter                                = 0;
        SoundController.instance.BackgroundMusicPlay();
        // The index is 1-based; the copy lets statuses change without touching the entries in
        // allLevelObjective.
        currentLevelObjective                      = DeepCopy<LevelObjective>(allLevelObjective[index-1]); 
        currentTask                                = currentLevelObjective.allTask[0];
       
        if(index == 1){
            SceneManagement.instance.LoadScene(ANIMATION); 
        }else{
            SceneManagement.instance.LoadScene(LEVEL_TASK);  
        } 
    }
    
    public void CheckLevelComplete(){
        // Acts only on the last task: with 3 tasks, taskCounter must be 2. For level 5 this sets
        // the flag for level 6 and raises LAST_UNLOCKED_LEVEL to 6 if it was lower and 5 is below
        // the level count.
        if(currentLevelObjective.allTask.Count == (taskCounter + 1)){   //if level had completed its all tasks
            PlayerPrefs.SetInt(LEVEL_NUMBER + (instance.currentLevelObjective.levelNumber + 1) , 1);
            if(instance.currentLevelObjective.levelNumber + 1 > PlayerPrefs.GetInt(LAST_UNLOCKED_LEVEL) && instance.currentLevelObjective.levelNumber < allLevelObjective.Count){
                PlayerPrefs.SetInt(LAST_UNLOCKED_LEVEL, instance.currentLevelObjective.levelNumber + 1);
            }
        } 
    }

    public void NextButtonClicked(){
        taskCounter++;
        if(currentLevelObjective.allTask.Count > taskCounter){
            currentTask                 = currentLevelObjective.allTask[taskCounter];
            SceneManagement.instance.LoadScene(LEVEL_TASK);     
        }else{
            taskCounter  		        = 0;
            SceneManagement.instance.LoadScene(LEVEL_SELECTION);    
        }
    }

    public String GetLevelNumber(){
        return "Level : " + currentLevelObjective.levelNumber.ToString("00");
    }

    public void UpdateTaskStatus(String status){
        // Both writes usually hit the same object, since currentTask is taken from that list.
        currentTask.status    	        = status; 
        currentLevelObjective.allTask[taskCounter].status 	        = status;
    }

    /// <summary>
    /// Only fields JsonUtility can serialize are kept.
    /// </summary>
    public static T DeepCopy<T>(T item){  
        // The JSON round trip builds new objects, including a new task list, so the copy shares no
        // Task with item.
        string json                    = JsonUtility.ToJson(item);
		return JsonUtility.FromJson<T>(json);
    }
}

[System.Serializable]
public class LevelObjective{
    public int         levelNumber;
    public List<Task>  allTask; 
}

[System.Serializable]
public class Task{
    public TaskType    taskType;
    public float       totalTime; 
    public string      taskSpriteName;
    public string      taskTextAssetName;
    public int         coinEarnedAmount;
    public string      status;
    public float       percentageDone;
    public float       timeTaken;
    public List<int>   washtool;
}
