/*
 * On start, loads one of two prefabs from Resources depending on the current level number,
 * instantiates it and hands its transform to GameManager as the beard parent.
 * LevelController.instance must already hold the current objective when Start runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadHair : MonoBehaviour
{
  public List<GameObject> hairTypes;
  public GameObject armature;
    
    public string pathForTask2= string.Empty;
    public string pathForOtherTask= string.Empty;
   


    private void Start()
  {
    SelectHairTypes();
  }

  private void SelectHairTypes()
  {
     
    GameObject go = null;
        // Four specific level numbers use pathForTask2; every other level uses pathForOtherTask.
        if (LevelController.instance.currentLevelObjective.levelNumber == 7 || LevelController.instance.currentLevelObjective.levelNumber == 19 || LevelController.instance.currentLevelObjective.levelNumber == 20||LevelController.instance.currentLevelObjective.levelNumber==23) {
            go = (GameObject)Instantiate(Resources.Load(pathForTask2));
        }
        else {
               go = (GameObject)Instantiate(Resources.Load(pathForOtherTask));
        }
        
	 GameManager.instance.beardParent = go.transform; 
  }

  
}
