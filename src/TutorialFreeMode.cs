using UnityEngine;

/// <summary>
/// Free-mode tutorial panel; ScrollController closes it once the tool list is scrolled far enough.
/// </summary>
public class TutorialFreeMode : MonoBehaviour
{
    #region Public Variables
    public static TutorialFreeMode instance;
    #endregion

    #region Callbacks
    void Awake()
    {
        instance = this;
    }
    #endregion

    #region Public Methods
    public void CloseTutorailpanel()
    {
        gameObject.SetActive(false);
    }
    #endregion
}
