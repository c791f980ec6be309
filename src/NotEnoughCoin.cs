/*
 * Opens the shop scene when its button is clicked. On start it logs the child button's name and
 * deactivates the object named Shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotEnoughCoin : MonoBehaviour
{


    public void ShopButtonClicked()
    {
        SceneManagement.instance.LoadScene(Utility.SHOP);
    }
    private void Start()
    {

       Button Shop = GetComponentInChildren<Button>();
        Debug.LogError("刮胡子   NotEnoughCoin -------------->" + Shop.name);
        GameObject.Find("Shop").SetActive(false);
    }
}
