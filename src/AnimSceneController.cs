/*
 * Loads the level task scene through the shared SceneManagement instance.
 */
using UnityEngine;

public class AnimSceneController : MonoBehaviour {

    public void LoadLevelTask()
    {
        SceneManagement.instance.LoadScene(Utility.LEVEL_TASK);
    }
    
}
