/*
 * At scene start, hides the newspaper figure on single-task levels, and on two-task levels whose
 * current task is a beard wash. On every level except level 1 it also swaps in a face material
 * picked by a saved index.
 */
using UnityEngine;

public class NewsPaperManFace : MonoBehaviour
{

    public Renderer eyeRederer;


    public GameObject manNewspaper;

    // Start is called before the first frame update
    void Start()
    {
        Secondpersonshown();
        
        if (LevelController.instance.currentLevelObjective.levelNumber != 1)
        {
            ChangeMaterial();
        }
    }

    void ChangeMaterial()
    {
        // The resource name comes from the saved NEXT_FACE value, which defaults to 1, e.g. 3
        // loads "Material/Face 3". The same material goes on both the face and the eyes.
        Material mat = (Material)Resources.Load("Material/Face " + PlayerPrefs.GetInt(Utility.NEXT_FACE, 1));
        GetComponent<Renderer>().material= mat;
        eyeRederer.material = mat;
    }

    void Secondpersonshown()
    {
        if(LevelController.instance.currentLevelObjective.allTask.Count>1)
        {

            if(LevelController.instance.currentTask.taskType == TaskType.BeardWash && LevelController.instance.currentLevelObjective.allTask.Count==2)
            {
                manNewspaper.SetActive(false);
            }
        }
        else
        {
            manNewspaper.SetActive(false);
        }
    }
}
