/*
 * Shows the level grid with each button enabled by its saved unlock flag, moves the scissor image
 * onto the last unlocked level, and keeps the coin total in step between its label and
 * PlayerPrefs; helper methods unlock or lock levels 1 to 40 and add coins.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    public Text totalCoinText;
    public GameObject viewport;
    int totalCoin = 0;
    public GameObject scissorImage;
    public List<GameObject> parentOfLevel;

    /// <summary>
    /// Every set updates the label and writes the value to PlayerPrefs immediately.
    /// </summary>
    public int TotalCoin
    {
        get { return totalCoin; }
        set
        {
            totalCoin = value;
            totalCoinText.text = totalCoin.ToString();
            PlayerPrefs.SetInt(Utility.COIN, totalCoin);
        }
    }
    void OnEnable()
    {
        TotalCoin = PlayerPrefs.GetInt(Utility.COIN, 0);
        PlayerPrefs.SetString(Utility.LAST_STATE, Utility.LEVEL_SELECTION);
    }
    // Start is called before the first frame update
    void Start()
    {
        // A level button is playable once its level is unlocked.
        for (int i = 0; i < parentOfLevel.Count * 10; i++)
        {
            // Each parent holds ten buttons, so i maps to parent i/10, child i%10 and level key
            // i+1; for example i=23 is parent 2, child 3, level 24.
            parentOfLevel[i / 10].transform.GetChild(i % 10).GetComponent<Button>().interactable = PlayerPrefs.GetInt(Utility.LEVEL_NUMBER + (i + 1), 0) == 1;
        }
        SetScissorAnim();
    }

    public void ShopButtonClicked()
    {
        Debug.LogError("刮胡子  点击此处增加金币");
        SoundController.instance.ButtonClickAudio();
        PlayerPrefs.SetString(Utility.LAST_STATE, Utility.LEVEL_SELECTION);
        SceneManagement.instance.LoadScene(Utility.SHOP);
    }

    public void BackButtonClicked()
    {
        SoundController.instance.ButtonClickAudio();
        SceneManagement.instance.LoadScene(Utility.MAIN_MENU);
    }
    void SetScissorAnim()
    {
        // The saved level is 1-based with a default of 1, so level 24 gives index 23, row 2,
        // column 3; the scissor is reparented there and centred.
        int currentLevel = PlayerPrefs.GetInt(Utility.LAST_UNLOCKED_LEVEL, 1) - 1;
        int row = currentLevel / 10;
        int icolumn = currentLevel % 10;
        Transform contents = parentOfLevel[row].transform.GetChild(icolumn);
        scissorImage.transform.SetParent(contents);
        scissorImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }
    public void UnlockAllLevel()
    {
        // LockAllLevel starts at 2, so it leaves level 1's saved flag unchanged, and it resets the
        // last unlocked level to 1.
        for (int i = 1; i < 41; i++)
        {
            PlayerPrefs.SetInt(Utility.LEVEL_NUMBER + i.ToString(), 1);
            PlayerPrefs.SetInt(Utility.LAST_UNLOCKED_LEVEL, 40);
        }
    }
    public void LockAllLevel()
    {
        for (int i = 2; i < 41; i++)
        {
            PlayerPrefs.SetInt(Utility.LEVEL_NUMBER + i.ToString(), 0);
            PlayerPrefs.SetInt(Utility.LAST_UNLOCKED_LEVEL, 1);
        }
    }

    public void GetCoin()
    {
        // The addition goes through the property, so the new total is also saved and displayed.
        TotalCoin = TotalCoin + 1000;
    }
}
