using UnityEngine;

/// <summary>
/// Free-mode tutorial panel; ScrollController closes it once the tool list is scrolled far enough.
/// </summary>
public class TutorialFreeMode : MonoBehaviour
{
    public static TutorialFreeMode instance;

    void Awake()
    {
        instance = this;
    }

    public void CloseTutorailpanel()
    {
        gameObject.SetActive(false);
    }
}
