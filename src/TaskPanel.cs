/*
 * Forwards a completion call to the assigned GamePlay script's TaskPanelAnimComplete.
 */
using UnityEngine;

public class TaskPanel : MonoBehaviour
{
    public GamePlay gamePlayScript;

    public void TaskPanelAnimComplete()
    {
        gamePlayScript.TaskPanelAnimComplete();
    }
}
