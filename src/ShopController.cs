/*
 * Runs the shop screen: it shows the saved coin count, hides three named shop entries at start and
 * returns to the previous screen on Back. The coin count is stored in PlayerPrefs under
 * Utility.COIN, and the TotalCoin setter keeps the label and the stored value in step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ShopController : MonoBehaviour
{
    #region Public Variables
    public static ShopController instance;

    public int TotalCoin
    {
        get
        {
            return totalCoin;
        }

        set
        {
            totalCoin = value;
            totalCoinText.text = totalCoin.ToString();
            PlayerPrefs.SetInt(Utility.COIN, totalCoin);
        }
    }

    public GameObject overlay;
    public Text totalCoinText;
    public GameObject nointerconnectionpanelGameobject;
    #endregion

    #region Private Variables
    private int totalCoin;
    #endregion



    #region Callbacks
    void Awake()
    {
        // There is no duplicate check, so the most recently awakened ShopController becomes
        // instance.
        instance = this;
    }

    void Start()
    {
        Debug.LogError("刮胡子   ShopController   Start");

        // Writes the name of every active GameObject to the log at error level before the shop is
        // set up.
        Object[] foundObject = FindObjectsOfType<GameObject>();

        for (int i = 0; i < foundObject.Length; i++)
        {
            Debug.LogError("刮胡子  ShopController  position = " + i + "    name = " + foundObject[i].name);
        }
        // GameObject.Find only sees active objects, so each of these must be present and active
        // here, or SetActive is called on null.
        GameObject.Find("WatchVideo").SetActive(false);
        GameObject.Find("Coin_pack_2").SetActive(false);
        GameObject.Find("Coin_pack_3").SetActive(false);

        TotalCoin = PlayerPrefs.GetInt(Utility.COIN, 0);
    }
    #endregion

    #region Public Methods
    public void BackButtonClicked()
    {
        Debug.LogError("刮胡子   ShopController   BackButtonClicked");
        SoundController.instance.ButtonClickAudio();

        // When the saved last state is gameplay, the shop scene is unloaded rather than replaced.
        // Time scale goes back to 1, and GameManager picks up the stored coin count. Any other
        // state loads that scene through SceneManagement's fade.
        if (PlayerPrefs.GetString(Utility.LAST_STATE, Utility.MAIN_MENU) == Utility.GAME_PLAY)
        {
            Time.timeScale = 1;
            SceneManager.UnloadSceneAsync(Utility.SHOP);

            GameManager.instance.TotalCoin = PlayerPrefs.GetInt(Utility.COIN, 0);
        }
        else
        {
            SceneManagement.instance.LoadScene(PlayerPrefs.GetString(Utility.LAST_STATE, Utility.MAIN_MENU));
        }
    }
    #endregion
}
