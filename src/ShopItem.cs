/*
 * A shop entry that handles one item's purchase. Buy branches three ways. The "WatchVideo" item
 * opens a no-connection panel. A non-coin item grants 200 coins at once. A coin item spends
 * coinAmount from GameManager's total, saves an unlock flag under itemName and closes the popup.
 * While enabled, the entry also listens for UnityInApp purchase completions and credits coinAmount
 * when the completed id equals itemName. The shop button methods restore the time scale and record
 * which state to return to.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class ShopItem : MonoBehaviour
{
    public int coinAmount;
    public bool buyUsingCoin;
    public string itemName = string.Empty;
    public Text coinText;
    public GameObject notEnoughCoinPanel;
    public Text currencyText;
    public void Buy()
    {

        SoundController.instance.ButtonClickAudio();
        // This entry only opens the panel and leaves the coins unchanged.
        if(itemName == "WatchVideo")
        {
            ShopController.instance.nointerconnectionpanelGameobject.SetActive(true);
            return;
        }
        // Non-coin items add 200 straight to the saved total, copy the new total into
        // ShopController and show an Android toast.
        if( !buyUsingCoin )
        {
            Debug.LogError("ShopController  22222222222222222");
            PlayerPrefs.SetInt(Utility.COIN, PlayerPrefs.GetInt(Utility.COIN) + 200);
            ShopController.instance.TotalCoin = PlayerPrefs.GetInt(Utility.COIN);
            toastText("恭喜获得200金");
            return;
        }

        Debug.LogError("ShopController  111111111111111");
        // Coin items are paid from GameManager's total. The saved flag of 1 matches the key
        // ToolDetails reads when itemName equals a Tool enum name.
        if ( GameManager.instance.TotalCoin >= coinAmount )
        {
            GameManager.instance.TotalCoin -= coinAmount;
            PlayerPrefs.SetInt(itemName, 1);
            GameManager.instance.BuyTool(itemName);
            CloseButtonClicked();
        }else
        {
            notEnoughCoinPanel.SetActive(true);
        }
    }

    void OnEnable()
    {
        // Subscribed only while enabled and removed in OnDisable, so a disabled or destroyed item
        // gets no purchase events.
        UnityInApp.instance.OnPurchaseComplete += OnCompletePurchase;
        coinText.text = coinAmount.ToString()+"金";
        if (notEnoughCoinPanel)
            notEnoughCoinPanel.SetActive(false);
        if(currencyText)
            currencyText.text = PlayerPrefs.GetString("Currency "+itemName, currencyText.text);
    }
    void OnDisable()
    {
        UnityInApp.instance.OnPurchaseComplete -= OnCompletePurchase;
    }

    void OnCompletePurchase(string itemName)
    {
        Debug.LogError("ShopController  ShopItem  OnCompletePurchase");
        // The parameter shadows the field, so this compares the completed id with this item's own
        // name.
        if( itemName == this.itemName )
            ShopController.instance.TotalCoin += coinAmount;
    }
    public void CloseButtonClicked()
    {
        // Time scale goes back to 1 before the popup closes and this object is destroyed.
        Time.timeScale = 1;
        GameManager.instance.popUpParent.gameObject.SetActive(false);
        Destroy(this.gameObject);
    }


    public void ShopButtonClicked()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetString(Utility.LAST_STATE, Utility.MAIN_MENU);
        SceneManagement.instance.LoadScene(Utility.SHOP);
    }


    public void ShopButtonClickedFromGamePlay()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetString(Utility.LAST_STATE, Utility.GAME_PLAY);
        SceneManagement.instance.LoadShopSceneFromGamePlay(Utility.SHOP);
        GameManager.instance.popUpParent.gameObject.SetActive(false);

        Destroy(this.gameObject);
    }

    void toastText(object str)
    {
        // Uses Android Java interop. The toast is built inside runOnUiThread with the application
        // context, because Android shows toasts from the UI thread.
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", str.ToString());
            Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT")).Call("show");
        }));
    }
}
