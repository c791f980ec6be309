/*
 * Sets up one free-play barber task when the scene wakes. Awake switches LevelController into free
 * mode and picks a task type from 1 to 5. GenaratePrefab then loads the matching face prefab from
 * Resources and points GameManager at the part whose beard or hair is tracked. It also turns on
 * that task's tool buttons and sets the scroll item count and camera rotation flags.
 * RestartFreeMode saves the type and a restart flag before reloading, and Awake reads them back.
 * Submit and menu clear the flag so the next visit draws a new task.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class FreeBarberModeController : MonoBehaviour {

/// <summary>
/// Assigned in OnEnable, which Unity calls after Awake on the same object, so it does not yet refer
/// to this object while GenaratePrefab runs from Awake.
/// </summary>
public static FreeBarberModeController instance;

    /// <summary>
    /// Resources paths for the five task prefabs; case 4 also loads pathForTask1 or pathForTask2 as
    /// the part whose details are tracked.
    /// </summary>
    public string BeardCutLoad;
    public string beardCutWidRazor;
    public string beardCutWidScissor;
    public string hairCut;
    public string hairCutScissor;
    public string pathForTask2;
    public string pathForTask1;
   /// <summary>
   /// Copied into the uiTools of the HairToolController that case 5 adds; no other case uses it.
   /// </summary>
   public List<GameObject> uibuttonsForhairToolController;
   /// <summary>
   /// Indexed directly by ActiveUiButtons; case 3 uses index 8, so the list needs at least nine
   /// entries or it throws.
   /// </summary>
   public List<GameObject> alluiButtons;


    public GameObject viewport;
    public GameObject Camera;
    private void OnEnable()
    {
        instance = this;

   
    }

    void Awake()
    {
        // LevelController.instance must already exist when this scene wakes.
        LevelController.instance.freemode = true;
        // A restart keeps the customer it was given; otherwise one of the five is drawn.
        randomSelectionOfTypeTask = PlayerPrefs.GetInt(Utility.IsRestartFreeMode, 0) == 1 ? PlayerPrefs.GetInt(Utility.FREEMODE_RANDOMNUMBER) : UnityEngine.Random.Range(1, 6);
        GenaratePrefab();
    }
    /// <summary>
    /// Holds 1 to 5, because Random.Range with int arguments excludes the upper bound 6;
    /// RestartFreeMode stores it for the reload.
    /// </summary>
    int randomSelectionOfTypeTask;
    public void GenaratePrefab()
    {
       

        GameObject face=null;
        

        Debug.Log("1" + randomSelectionOfTypeTask);

        // Each case sets GameManager.beardParent before GetAllBeardDetails reads it, enables tool
        // buttons, and sets the scroll count to the number of buttons enabled: six for case 1
        // (indices 0 to 5), four for case 3 (0, 1, 2, 8). Any other value leaves all of this
        // unset.
        switch (randomSelectionOfTypeTask)

        {
            case 1:
                Debug.Log("1");
                face = (GameObject)Instantiate( Resources.Load(BeardCutLoad));
                // In this prefab the tracked parent is the second child of the first child.
                GameManager.instance.beardParent = face.transform.GetChild(0).transform.GetChild(1).transform;
                GameManager.instance.GetAllBeardDetails();
                ActiveUiButtons(0);
                ActiveUiButtons(1);
                ActiveUiButtons(2);
                ActiveUiButtons(3);
                ActiveUiButtons(4);
                ActiveUiButtons(5);
                      viewport.GetComponent<ScrollController>().noOfItems = 6;
                      Camera.GetComponent<RotateFace>().canRotateXAngle=true;
                      Camera.GetComponent<RotateFace>().canClampYAngle=true;
                break;

                case 2:
                Debug.Log("2");
	            face=(GameObject)Instantiate(Resources.Load(beardCutWidRazor));
	            GameManager.instance.beardParent = face.transform.GetChild(3).transform;
	            GameManager.instance.GetAllBeardDetails();
                ActiveUiButtons(0);
                ActiveUiButtons(1);
                ActiveUiButtons(2);
                      viewport.GetComponent<ScrollController>().noOfItems = 3;
                      Camera.GetComponent<RotateFace>().canRotateXAngle=true;
                      Camera.GetComponent<RotateFace>().canClampYAngle=true;
		        break;

                case 3:
                Debug.Log("3");
	            face=(GameObject)Instantiate(Resources.Load(beardCutWidScissor));
                    Debug.Log(face.transform.GetChild(3).gameObject.name);
	            GameManager.instance.beardParent = face.transform.GetChild(3).transform;
	            GameManager.instance.GetAllBeardDetails();
                ActiveUiButtons(0);
                ActiveUiButtons(1);
                ActiveUiButtons(2);
                ActiveUiButtons(8);
                      viewport.GetComponent<ScrollController>().noOfItems = 4;
                      Camera.GetComponent<RotateFace>().canRotateXAngle=true;
                      Camera.GetComponent<RotateFace>().canClampYAngle=true;
                break;

                case 4:
                Debug.Log("4");
	            face=(GameObject)Instantiate(Resources.Load(hairCut));
                      // The int range gives 0 or 1, so the two second prefabs are equally likely.
                      int value = UnityEngine.Random.Range(0, 2);
                      GameObject face1;
                      if (value == 1)
                      {                          
        	                face1=(GameObject)Instantiate(Resources.Load(pathForTask2));
                      }
                      else
                      {
        	                 face1=(GameObject)Instantiate(Resources.Load(pathForTask1));
                      }
	            // Here the tracked parent is the root of the second prefab, not a child of face.
	            GameManager.instance.beardParent = face1.transform;
	            GameManager.instance.GetAllBeardDetails();
                ActiveUiButtons(0);
                ActiveUiButtons(1);
                ActiveUiButtons(2);
                      viewport.GetComponent<ScrollController>().noOfItems = 3;
                      Camera.GetComponent<RotateFace>().canRotateXAngle=true;
                      // The hair tasks (4 and 5) leave the Y angle unclamped, while the beard
                      // tasks clamp it.
                      Camera.GetComponent<RotateFace>().canClampYAngle=false;
                break;

                case 5:
                Debug.Log("5");
	            face=(GameObject)Instantiate(Resources.Load(hairCutScissor));
                // Case 5 skips GetAllBeardDetails. It adds a HairToolController at runtime, gives
                // it the tool buttons and the face's fifth child as allShortHairParent, then calls
                // Countinghair.
                HairToolController hairController=gameObject.AddComponent<HairToolController>();
                hairController.uiTools=new List<GameObject>();
                    foreach(var i in uibuttonsForhairToolController)
                {
                    Debug.Log(i.name);
	                 hairController.uiTools.Add(i.gameObject);

                }
                gameObject.GetComponent<HairToolController>().allShortHairParent=face.transform.GetChild(4).gameObject;
                gameObject.GetComponent<HairToolController>().Countinghair();
                    viewport.GetComponent<ScrollController>().noOfItems = 1;
                    Camera.GetComponent<RotateFace>().canRotateXAngle=true;
                    Camera.GetComponent<RotateFace>().canClampYAngle=false;
                break;

        }
       
        
    }
    public void ActiveUiButtons(int i)
    {
        Debug.Log("askjdlkajdlkdjalsdj...");
        alluiButtons[i].SetActive(true);
    }
	/// <summary>
	/// Resets the task counter and clears the restart flag, so the next free-mode visit draws a new
	/// task.
	/// </summary>
	public void SubmitFreeMode()
	{
		LevelController.instance.taskCounter = 0;
		SceneManagement.instance.LoadScene(Utility.WELLDONE_SCENE);
        PlayerPrefs.SetInt(Utility.IsRestartFreeMode, 0);
    }
    public void RestartFreeMode()
    {
        // Both values must be saved before the reload, because Awake reads them to rebuild the
        // same task.
        PlayerPrefs.SetInt(Utility.FREEMODE_RANDOMNUMBER, randomSelectionOfTypeTask);
        PlayerPrefs.SetInt(Utility.IsRestartFreeMode, 1);
        SceneManagement.instance.LoadScene(Utility.FREE_MODE);
    }
	public void MenuFreeMode()
	{
		LevelController.instance.taskCounter = 0;
        PlayerPrefs.SetInt(Utility.IsRestartFreeMode, 0);
        SceneManagement.instance.LoadScene(Utility.MAIN_MENU);
	}
}
