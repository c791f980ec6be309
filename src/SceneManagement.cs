/*
 * Keeps one persistent object that fades the screen out, changes scene and fades back in. A load
 * call records the active scene name, shows the fade image and sets the animator's "fade"
 * parameter to 2, then loads the scene once the image is fully opaque. The sceneLoaded handler is
 * subscribed only by the surviving instance. It sets "fade" to 1 to play the fade-in, and for
 * additive loads it also sets timeScale to 0 once the fade ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneManagement : MonoBehaviour
{
    #region Public Variables
    public static SceneManagement instance;
    public Image fadeImage;
    public Animator anim;
    #endregion

    #region Private Variables
    public Sprite screenShotImage;
    public string lastState;
    #endregion

    #region Callbacks
    void Awake()
    {
        // A second copy that arrives with a new scene destroys itself, so only the first instance
        // persists and subscribes.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
            SceneManager.sceneLoaded += OnOpenScene;
        }
    }

    void OnDisable()
    {
        // On a destroyed duplicate this removes nothing, because only the kept instance subscribed
        // its own handler.
        SceneManager.sceneLoaded -= OnOpenScene;
    }

    void OnOpenScene(Scene scene, LoadSceneMode mode)
    {
        if (mode == LoadSceneMode.Single)
        {
            StartCoroutine(LoadedScene());
        }
        else if (mode == LoadSceneMode.Additive)
        {
            StartCoroutine(LoadedSceneAdditive());
        }
    }
    #endregion

    #region Public Methods
    public void LoadScene(string sceneName)
    {
        StartCoroutine(StartLoadScene(sceneName));
    }

    private IEnumerator StartLoadScene(string sceneName)
    {
        lastState = SceneManager.GetActiveScene().name;

        fadeImage.gameObject.SetActive(true);
        anim.SetInteger("fade", 2);
        // This resumes only when the fade animation leaves alpha at exactly 1, since the
        // comparison is exact.
        yield return new WaitUntil(() => fadeImage.color.a == 1);
        SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
    }

    public void LoadShopSceneFromGamePlay(string scenename)
    {
        StartCoroutine(ShopSceneFromGameplay(scenename));
    }

    private IEnumerator ShopSceneFromGameplay(string sceneName)
    {
        lastState = SceneManager.GetActiveScene().name;

        fadeImage.gameObject.SetActive(true);
        anim.SetInteger("fade", 2);
        yield return new WaitUntil(() => fadeImage.color.a == 1);
        SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
    }
    #endregion

    #region Private Methods
    private IEnumerator LoadedScene()
    {
        anim.SetInteger("fade", 1);
        yield return new WaitUntil(() => fadeImage.color.a == 0);
        fadeImage.gameObject.SetActive(false);
    }

    private IEnumerator LoadedSceneAdditive()
    {
        anim.SetInteger("fade", 1);
        yield return new WaitUntil(() => fadeImage.color.a == 0);
        fadeImage.gameObject.SetActive(false);
        // The game stays paused under the additively loaded scene until
        // ShopController.BackButtonClicked sets timeScale back to 1.
        Time.timeScale = 0;
    }
    # endregion
}
