/*
 * Picks the gameplay scene for the current task from the level number and task type, and writes it
 * into the static Utility.GAME_PLAY, which NextButtonOnClick and GamePlay's restart both load. It
 * then fills the task list UI: it shows each task of the level, shows or hides its done sign, and
 * lights the glow on the task selected by taskCounter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelTask : MonoBehaviour
{
    public List<GameObject> allTask;
    public Text LevelText;
    public List<GameObject> glowImagetask;
    public List<GameObject> taskDoneSign;

    void OnEnable()
    {
        ShowTask();
    }

    public void NextButtonOnClick()
    {
        SoundController.instance.ButtonClickAudio();
        SceneManagement.instance.LoadScene(Utility.GAME_PLAY);
    }
   public  void ShowTask()
    {
        int currentlevel = LevelController.instance.currentLevelObjective.levelNumber;
        // Branches are tested in order and the first match wins, so level 10 takes this branch for
        // any task type, and level 37 with BeardCut gets UpdateBeardCut1 rather than
        // UpdateBeardCut2.
        if (currentlevel == 10  || (currentlevel == 20 && LevelController.instance.currentTask.taskType == TaskType.HairCut))
        {
            // Utility.GAME_PLAY is static, so this choice stays in effect for later scene loads
            // until ShowTask runs again.
            Utility.GAME_PLAY = "HairCutScissor";

        }
        else if ((currentlevel == 12 || currentlevel == 22) && LevelController.instance.currentTask.taskType == TaskType.BeardCut)
        {
            Utility.GAME_PLAY = "LongBeardCutwithScissor";
        }
        else if ((currentlevel == 2 || currentlevel == 4 || currentlevel == 16 
            || currentlevel == 24 || currentlevel == 25 || currentlevel==20) && LevelController.instance.currentTask.taskType == TaskType.BeardCut)
        {
            Utility.GAME_PLAY = "LongBeardcutWithRazor";
        }
        else if ((currentlevel == 26 || currentlevel == 27 || currentlevel == 37) && LevelController.instance.currentTask.taskType == TaskType.BeardCut)
        {
            Utility.GAME_PLAY = "UpdateBeardCut1";
        }
        else if (currentlevel == 30 && LevelController.instance.currentTask.taskType == TaskType.HairCut)
        {
            Utility.GAME_PLAY = "UpdateHairCut1";
        }
        else if (currentlevel == 31 && LevelController.instance.currentTask.taskType == TaskType.HairCut)
        {
            Utility.GAME_PLAY = "UpdateHairCut2";
        }
        else if ((currentlevel == 32 || currentlevel == 33 || currentlevel == 37) && LevelController.instance.currentTask.taskType == TaskType.HairCut)
        {
            Utility.GAME_PLAY = "UpdateHairCut3";
        }
        else if ((currentlevel == 28 || currentlevel == 37 || currentlevel == 39 || currentlevel == 32) && LevelController.instance.currentTask.taskType == TaskType.BeardWash)
        {
            Utility.GAME_PLAY = "UpdateBeardWash";
        }
        else if ((currentlevel == 29 || currentlevel == 36 || currentlevel == 38 || currentlevel == 40) && LevelController.instance.currentTask.taskType == TaskType.BeardWash)
        {
            Utility.GAME_PLAY = "UpdateBeardWash1";
        }

        else if ((currentlevel == 28 || currentlevel == 29 ||currentlevel == 34 || currentlevel == 38 || 
            currentlevel == 39 || currentlevel==40) && LevelController.instance.currentTask.taskType== TaskType.BeardCut)
        {
            Utility.GAME_PLAY = "UpdateBeardCut2";
        }
        else if ((currentlevel == 34 || currentlevel == 38) && LevelController.instance.currentTask.taskType == TaskType.HairCut) 
        {
            Utility.GAME_PLAY = "UpdateHairCut4Scissor";

        }
        else if ((currentlevel == 35 || currentlevel == 39) && LevelController.instance.currentTask.taskType == TaskType.HairCut)
        {
            Utility.GAME_PLAY = "UpdateHairCut5Scissor";

        }
        else if ((currentlevel == 36 || currentlevel == 40) && LevelController.instance.currentTask.taskType == TaskType.HairCut)
        {
            Utility.GAME_PLAY = "UpdateHairCut6Razor";

        }
        else
        {
            // The fallback uses the current task type's enum name as the scene name, taken from
            // the task at taskCounter.
            Utility.GAME_PLAY = LevelController.instance.currentLevelObjective.allTask[LevelController.instance.taskCounter].taskType.ToString();
        }

        
        LevelText.text = LevelController.instance.GetLevelNumber();

        for (int i = 0; i < LevelController.instance.currentLevelObjective.allTask.Count; i++)
        {
            // The task type's integer value indexes allTask, taskDoneSign and glowImagetask, so
            // these lists must be ordered to match the TaskType values.
            int index = ((int)LevelController.instance.currentLevelObjective.allTask[i].taskType);
            allTask[index].SetActive(true);
            // Only the COMPLETE status shows the done sign; every other status hides it.
            if (LevelController.instance.currentLevelObjective.allTask[i].status == Utility.COMPLETE)
            {
                taskDoneSign[index].SetActive(true);
            }
            else
            {
                taskDoneSign[index].SetActive(false);
            }
        }

        // The glow is switched on for the task at taskCounter, using the same type-based index as
        // the lists above.
        glowImagetask[(int)LevelController.instance.currentLevelObjective.allTask[LevelController.instance.taskCounter].taskType].SetActive(true);
    }

    public void BackButtonOnClick()
    {
        SoundController.instance.ButtonClickAudio();
        SceneManagement.instance.LoadScene(Utility.LEVEL_SELECTION);
    }
}
