using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WellDoneScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(ChangeScene());
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns to level selection after five scaled seconds. While timeScale is 0 this wait never
    /// ends.
    /// </summary>
    IEnumerator ChangeScene()
    {
        yield return new WaitForSeconds(5);
        SceneManagement.instance.LoadScene(Utility.LEVEL_SELECTION);
    }
}
