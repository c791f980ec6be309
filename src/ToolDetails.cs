/*
 * A tool button whose lock follows the PlayerPrefs flag keyed by its Tool enum name. The flag is
 * checked on enable and again whenever GameManager's OnCompletePurchaseTool passes that name.
 * Clicking a locked tool opens the buy popup, while an unlocked one is selected by enum index and
 * its button disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolDetails : MonoBehaviour
{
	public Utility.Tool toolName;
	public bool isUnlocked;
	public GameObject lockObj;

	void OnEnable ()
	{		
		Set(toolName.ToString());
		GameManager.instance.OnCompletePurchaseTool += Set;
	}
	void OnDisable()
	{
		GameManager.instance.OnCompletePurchaseTool -= Set;
	}
	public void OnClick()
	{
		SoundController.instance.ButtonClickAudio();
		if(!isUnlocked)
		{
			GameManager.instance.ShowBuyPopUp( ( int )toolName );
		}else
		{
			GameManager.instance.SelectTool( ( int )toolName );
			GameManager.instance.AllUitoolsDeactivate();
			GetComponent<Button>().interactable = false;
		}

		if(TutorialController.instance != null )
		{
			TutorialController.instance.TaskTutorials();
		}

	}
	void Set(string toolName)
	{
		if(toolName == this.toolName.ToString())
		{
				// Any nonzero stored int counts as unlocked; a missing key gives 0, which is
				// locked.
				isUnlocked = System.Convert.ToBoolean( PlayerPrefs.GetInt(this.toolName.ToString(), 0 ) );
				if(lockObj != null)
				{
					lockObj.SetActive( !isUnlocked );
				}
		}
	}
}
