/*
 * Runs one grooming task scene. Start plays a dolly camera move and loads the target beard list
 * from a text asset. Once the move ends, Update handles mouse input each frame: a press that hits
 * no UI either picks up a tagged tool, reported through OnTapTool, then OnSelectTool while held
 * and OnDeselectTool on release, or starts a face rotation through RotateFace. TaskCompleted
 * scores the beard lists and writes the status and percentage into LevelController's current task.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using System;
using System.Text.RegularExpressions; 
using static Utility;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.EventSystems;
using UnityEngine.UI;





public class GameManager : MonoBehaviour{

    #region Variable

    /// <summary>
    /// Set in Awake, so other components should not read it before this Awake has run.
    /// </summary>
    public static    GameManager             instance =  null; 
    public           CinemachineVirtualCamera vCam;
                     /// <summary>
                     /// True while MoveDollyCamera runs; Update ignores tool and rotation input
                     /// while it is set.
                     /// </summary>
                     bool                     isDollyCameraMoving; 
    public           Vector2                  initialposMouse;
    public           Vector2                  finalposMouse;
    public            Button                  doneButton;
    public   List<    Button>                 alltoolButton;
    /// <summary>
    /// The index last passed to SelectTool; a pick-up casts it directly to Tool, so it is read as
    /// that enum's underlying value.
    /// </summary>
    public           int                      currentActivatedTools;
    /// <summary>
    /// Tool.NONE unless the last press picked up a tool; Update uses it to choose between tool
    /// events and face rotation.
    /// </summary>
    public           Tool                     currentSelectedTools;
    public           GameObject               cameraPosition;
                     RaycastHit               hitforcheckRotate;
    public           Vector3                  mainCamerapos;
    public           Vector3                  mainCameraangle;
                     
    public           GameObject               beardFallEffect;
    public           GameObject               smallBeardFallEffect;

    public           TextAsset                task;
    public           Transform                beardParent;
    public List<     BeardDetails>            allBeard;
    public List<     BeardDetails>            currentBeard;
    public List<     BeardDetails>            taskBeard;
    public List<     BeardDetails>            differ;

    public bool                               CanClickDone;
    public  float                             totalTime            = 14f;
    /// <summary>
    /// MoveDollyCamera resets this to 1 and any press raises it to 5, so the serialized value is
    /// never used.
    /// </summary>
    public float                              speedOfCinemachine   = 5f;
    public float                              swipeVelocity;

    public Text                               totalCoinText;
    int                                       totalCoin;

     /// <summary>
     /// The setter also refreshes the coin text and saves the value under COIN, so totalCoinText
     /// must be assigned before Awake runs.
     /// </summary>
     public int TotalCoin{
        get{
            return totalCoin;
        }
        set{
            totalCoin                          = value;
            totalCoinText.text                 = totalCoin.ToString();
            PlayerPrefs.SetInt(COIN,totalCoin); 
        }
    }

    #region  Tap Variables
            /// <summary>
            /// A second press within this many seconds of the first counts as a double tap in
            /// UpdateEditor.
            /// </summary>
            [Tooltip("Defines the maximum time between two taps to make it double tap")]
            [SerializeField] private  float             tapThreshold         = 0.35f;
                                      bool              tap;
                                      float             tapTimer;

                                      float             tapTimer1;
                                      bool              tap1;
            [SerializeField] private  float             tapThreshold1         = 0.35f;
    #endregion

    #region Events
         public event Action OnCompleteDollyCamera;
         public event Action OnTapTool;
         public event Action OnSelectTool;
         public event Action OnDeselectTool;
         public event Action<string> OnCompletePurchaseTool;
         public List<GameObject>                 allTools;
         public Transform                        popUpParent;
         public List<GameObject>                 allPopUp;

    #endregion
    
    /// <summary>
    /// Set only on the press frame and kept until the next press, so hold and release handling
    /// reuse that press's result.
    /// </summary>
    bool isMouseOnUI;

    public TimelineAsset speedUpTimelineAsset; 
    public PlayableDirector dollyCameraPlayable;

    #endregion


    #region Unity Methods

    void Awake(){
        Debug.LogError("当前界面  GameManager");
        instance = this; 
        // Writes 1 under each listed tool's enum name on every launch, whatever was stored before.
        PlayerPrefs.SetInt(Tool.RAZOR_1.ToString(),1);
        PlayerPrefs.SetInt(Tool.TRIMMER_1.ToString(),1);
        PlayerPrefs.SetInt(Tool.SHAVING_LOTION.ToString(),1);
        PlayerPrefs.SetInt(Tool.SHOWER.ToString(),1);
        PlayerPrefs.SetInt(Tool.COMB_1.ToString(),1);
        PlayerPrefs.SetInt(Tool.COMB_2.ToString(),1);
        PlayerPrefs.SetInt(Tool.SCISSORFORBEARD.ToString(),1);
        PlayerPrefs.SetInt(Tool.COLORTOOL.ToString(),1);
        PlayerPrefs.SetInt(Tool.HEMOSTATIC_PENCIL.ToString(),1);
        PlayerPrefs.SetInt(Tool.FOAM_BRUSH.ToString(),1);

        // Goes through the setter, so the text shows the saved amount, which is 0 when nothing is
        // saved.
        TotalCoin     =         PlayerPrefs.GetInt(COIN,0);
    }

    void Start(){
        Input.multiTouchEnabled     = false;
        vCam.GetCinemachineComponent<CinemachineTrackedDolly>().m_PathPosition = 0.0f;
        StartCoroutine(MoveDollyCamera());
        currentSelectedTools   = Tool.NONE;
        // Without beardParent, allBeard keeps its serialized value and nothing is added to
        // currentBeard.
        if(beardParent != null){
            GetAllBeardDetails();
        }
        
        taskBeard              = new List<BeardDetails>();
        // The asset name comes from LevelController's current task, so a task must already be
        // chosen when this scene starts.
        task                   = (TextAsset) Resources.Load(LevelController.instance.currentTask.taskTextAssetName, typeof(TextAsset));
        taskBeard              = ReadFileAndStoreData(task);
        doneButton.interactable = false;
    }

    void Update(){
        // Runs even during the dolly move, so any click there speeds the move up.
        SkipDollyCam();
        
        if(!isDollyCameraMoving){
            if (Input.GetMouseButtonDown(0)){
                PointerEventData eventData      = new PointerEventData(EventSystem.current);
                eventData.position              = Input.mousePosition;
                List<RaycastResult> results     = new List<RaycastResult>();
                // If any UI element is under the pointer, the press counts as a UI press and skips
                // scene interaction.
                EventSystem.current.RaycastAll(eventData, results); 
                if(results.Count <= 0){
                    isMouseOnUI                    = false;
                    if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hitforcheckRotate)){    //checking with which tool clicked
                        if (hitforcheckRotate.transform.tag == Tags.tools){
                            Transform t;
                            // The tool root is the hit object's parent when that parent has Tools,
                            // otherwise its grandparent.
                            if(hitforcheckRotate.transform.parent.GetComponent<Tools>()){
                                t                     = hitforcheckRotate.transform.parent; 
                            }else{
                                t                     = hitforcheckRotate.transform.parent.parent; 
                            }
                            t.SetParent(null); 
                            t.GetComponent<Tools>().IsSelected    = true;
                            // The reported tool comes from the index last passed to SelectTool,
                            // not from the clicked object.
                            currentSelectedTools                  = (Tool)currentActivatedTools;
                           
                            Debug.Log(swipeVelocity);
                    
                            if(OnTapTool != null){
                                OnTapTool(); 
                            }

                        }else{
                            // Hitting a non-tool, or nothing (below), clears the selection and
                            // records the press point as the start of a rotation.
                            swipeVelocity      = 0f;
                            currentSelectedTools    = Tool.NONE;
                            cameraPosition.GetComponent<RotateFace>().initialPos = Input.mousePosition;                         //Initial position of Mouse
                        }
                    }else{
                        swipeVelocity      = 0f;
                        currentSelectedTools    = Tool.NONE;
                        cameraPosition.GetComponent<RotateFace>().initialPos = Input.mousePosition;                                         //Initial position of Mouse
                    }
                }else{
                    isMouseOnUI   = true;
                }
            }
            // Called after the press handling, so isMouseOnUI already reflects this frame's press.
            UpdateEditor();

            if (Input.GetMouseButton(0) ){                                                        //checking if mouse clicked
                if(currentSelectedTools != Tool.NONE && !isMouseOnUI){                                      //if any tool is selected
                    if(OnSelectTool != null){
                        OnSelectTool(); 
                    }
                }else if(!isMouseOnUI){
                    cameraPosition.GetComponent<RotateFace>().Calculate(Input.mousePosition);
                }
                            
            }

            if (Input.GetMouseButtonUp(0)){                                                        //checking mouse up if a tool is selected
                // Release does not check isMouseOnUI; it raises OnDeselectTool whenever
                // currentSelectedTools is not NONE.
                if(currentSelectedTools != Tool.NONE){
                    if(OnDeselectTool != null){
                        OnDeselectTool(); 
                    }
                }
            }
        }

    }

    #endregion

    #region Functional Method

    public void AllUitoolsDeactivate(){
        for(int i = 0; i < alltoolButton.Count; i++){
            alltoolButton[i].interactable  = true;
        }
    }

    /// <summary>
    /// allBeard is recreated on each call, while currentBeard is only appended to; each active
    /// child is added with type "1", which Enum.Parse reads as the numeric value 1.
    /// </summary>
    public void GetAllBeardDetails(){
        allBeard         = new List<BeardDetails>();
        for(int i = 0; i < beardParent.childCount; i++){
            if(beardParent.GetChild(i).gameObject.activeInHierarchy){
                allBeard.Add(new BeardDetails(beardParent.GetChild(i).gameObject.name, "1"));
                currentBeard.Add(new BeardDetails(beardParent.GetChild(i).gameObject.name, "1"));
            }
        }  
    }

    public void CanClickDoneButton(){
        if(!doneButton.IsInteractable()){
            doneButton.interactable      = true;
        }
    }

    /// <summary>
    /// Splits the text on newlines and each line on "-", using part 0 as the name and part 1 as the
    /// BeardType. The loop skips the last element, so "a-x\nb-y\n" splits into "a-x", "b-y" and ""
    /// and yields two entries. A final line with no newline after it is skipped as well.
    /// </summary>
    public List<BeardDetails> ReadFileAndStoreData(TextAsset task){
        string[]  rawData                    = Regex.Split(task.text, "\n");
        List<BeardDetails> data = new List<BeardDetails>();
       
        for(int i = 0; i < rawData.Length - 1; i++){
            string[] baseData          = Regex.Split(rawData[i], "-");
            data.Add(new BeardDetails(baseData[0], baseData[1]));
        }
        return data;
    }

    /// <summary>
    /// Scores the finished task: 0.75 or more is COMPLETE and anything lower is FAILED, except a
    /// beard wash, which passes only when every UI tool has been used.
    /// </summary>
    public void TaskCompleted(){
        Debug.Log("kashdkajshdkjhdk");
        DisableAllTool();
        TaskType currentTask      = LevelController.instance.currentLevelObjective.allTask[LevelController.instance.taskCounter].taskType;
        float     percentCompleted  =  0;
        if(currentTask             == TaskType.BeardWash){
            // Index 3 of 4 tools gives 0.75 but still FAILED; only an index equal to the count
            // completes, with a score of 1.
            percentCompleted       = (ToolController.instance.ActiveToolIndex * 1f / ToolController.instance.uiTools.Count );
            if(ToolController.instance.ActiveToolIndex == ToolController.instance.uiTools.Count){
                LevelController.instance.UpdateTaskStatus(COMPLETE);
                percentCompleted       = 1;
            }else{
                LevelController.instance.UpdateTaskStatus(FAILED);
            }
                                                                                             
        }else{
            List<BeardDetails>  findCommon     = Utility.FindCommon(taskBeard, currentBeard);
            List<BeardDetails>  diff           = Utility.Difference(currentBeard, findCommon);
            List<BeardDetails>  taskDiff       = Utility.Difference(taskBeard, currentBeard);
            
            // The score is 0 when every allBeard piece is still in currentBeard, when taskDiff has
            // as many entries as a non-empty taskBeard, or when taskDiff is above half of
            // taskBeard but below all of it; halving uses integer division, so with 5 target
            // pieces 5/2 = 2, and taskDiff 3 or 4 scores 0.
            if(Utility.FindCommon(allBeard, currentBeard).Count == allBeard.Count || (taskBeard.Count != 0 && taskDiff.Count == taskBeard.Count) || (taskDiff.Count > taskBeard.Count/2 && taskDiff.Count < taskBeard.Count)){
                percentCompleted   = 0;
            }else{
                // Example: allBeard 10, diff 1 and taskDiff 1 give 8/10 = 0.8, which passes.
                percentCompleted   =  ((allBeard.Count - diff.Count - taskDiff.Count) * 1f / allBeard.Count ) * 1f;
            }

            // Only for level 32 haircut tasks, a score strictly between 0.2 and 0.75 is raised to
            // 0.77, which clears the threshold below.
            if(LevelController.instance.currentLevelObjective.levelNumber  == 32  && LevelController.instance.currentTask.taskType == TaskType.HairCut && percentCompleted < 0.75f && percentCompleted > 0.2f){
                percentCompleted   = 0.77f;
            }


           if(percentCompleted < 0.75f){
                LevelController.instance.UpdateTaskStatus(FAILED);
            }else{
                LevelController.instance.UpdateTaskStatus(COMPLETE);
                // Only when the task type is the enum's default value are the style name saved and
                // currentBeard stored in LevelController.
                if(currentTask == default(TaskType)){
                    PlayerPrefs.SetString(LAST_BEARD_STYLE, beardParent.name);

                    LevelController.instance.currentBeardForBeardWash   = currentBeard;
                }
            }
        }

        LevelController.instance.currentTask.percentageDone    = percentCompleted;
    }



    /// <summary>
    /// Progress rises by deltaTime / totalTime * speedOfCinemachine, so at speed 1 with 14 s the
    /// move lasts about 14 s; after a click the rest runs five times faster. The camera is then
    /// snapped to path position 3, and after 1 s the CinemachineBrain is disabled so the main
    /// camera stops following. OnCompleteDollyCamera fires before input is unlocked.
    /// </summary>
    IEnumerator MoveDollyCamera(){
        isDollyCameraMoving                               = true;
        speedOfCinemachine                                = 1;
        float i                                           = 0f;
        while(i < 1){
            i                                             += (Time.deltaTime/totalTime) * speedOfCinemachine;    
            vCam.GetCinemachineComponent<CinemachineTrackedDolly>().m_PathPosition = Mathf.Lerp(0 , 3 , i);
            yield return null; 
        }  
        
        vCam.GetCinemachineComponent<CinemachineTrackedDolly>().m_PathPosition = 3;
        yield return new WaitForSeconds(1f);
         
        Camera.main.GetComponent<CinemachineBrain>().enabled       = false; 
        if(OnCompleteDollyCamera != null && isDollyCameraMoving){
           Debug.Log("..............");
           OnCompleteDollyCamera();
        }

        isDollyCameraMoving                               = false;
    }
    
    public void DisableAllTool(){
        for(int i = 0; i< allTools.Count; i++){
            if(allTools[i]){
                allTools[i].SetActive(false);
            }
        }   
    }

    /// <summary>
    /// Hides every tool, shows the one at index, and records index for the Tool value that a later
    /// pick-up reports.
    /// </summary>
    public void SelectTool(int index){
        currentActivatedTools      = index;
        DisableAllTool();
        allTools[index].SetActive(true);
    } 

    public void ShowBuyPopUp(int toolIndex){
        popUpParent.gameObject.SetActive(true);
        GameObject g               = Instantiate(allPopUp[toolIndex]);
        g.transform.SetParent(popUpParent);
        // The popup is parented without resetting its transform, so its position and scale are set
        // here to center it at normal size.
        g.GetComponent<RectTransform>().anchoredPosition    = Vector2.zero;
        g.GetComponent<RectTransform>().localScale          = Vector3.one;
        // Pauses scaled time, which also stalls the dolly coroutine; nothing in this method
        // restores it.
        Time.timeScale             = 0;
    }

    public void BuyTool(string toolName){
        if(OnCompletePurchaseTool != null){
            OnCompletePurchaseTool(toolName); 
        }
    }
    #endregion

    /// <summary>
    /// Detects a double tap: a press within tapThreshold of the recorded tap, on a tools-tagged
    /// object whose parent lacks Tools, turns that parent 180 degrees about local y. If a tutorial
    /// exists, this happens only from step 5 on, after TaskTutorials is called.
    /// </summary>
    void UpdateEditor(){
        if (Input.GetMouseButtonDown(0)){
            if (Time.time < tapTimer + tapThreshold){
                // Time to double Tap
                tap            = false;
                // Moving tapTimer back by the threshold stops a third quick press from counting as
                // another double tap. Example: taps at 10.0 and 10.2 rotate the parent and set
                // tapTimer to 9.85, so a press at 10.3 starts a new tap.
                tapTimer       = Time.time - tapThreshold;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hitforcheckRotate)){
                    if (!isMouseOnUI && hitforcheckRotate.transform.tag == Tags.tools && hitforcheckRotate.transform.parent.GetComponent<Tools>() == null){
                        
                        if(TutorialController.instance != null){
                            if(TutorialController.instance.tutorialstep >= 5){
                                TutorialController.instance.TaskTutorials();
                                Vector3 groupAngle                            = hitforcheckRotate.transform.parent.localEulerAngles;
                                groupAngle.y                                 += 180;
                                hitforcheckRotate.transform.parent.localEulerAngles = groupAngle ;
                            }
                        }else{                                                              //Rotation of Tool
                            Vector3 groupAngle                            = hitforcheckRotate.transform.parent.localEulerAngles;
                            groupAngle.y                                 += 180;
                            hitforcheckRotate.transform.parent.localEulerAngles = groupAngle ;
                        }                                                                               //Rotation of Tool
                    }
                }
            }else{
                tap                            = true;
                tapTimer                       = Time.time;
            }
        }
        
        if(tap    &&   Time.time > tapTimer + tapThreshold){
            tap        = false;
        }
    }
    void SkipDollyCam(){
        if(Input.GetMouseButtonDown(0)){
            speedOfCinemachine     = 5;
        }
    }
}  

[System.Serializable]
public class BeardDetails {
    public string                 name;
    public BeardType              type;

    /// <summary>
    /// Enum.Parse ignores case here and accepts either a name or a number string; an unknown name
    /// throws.
    /// </summary>
    public BeardDetails(string name, string type){
        this.name              = name;
        this.type              = (BeardType)System.Enum.Parse(typeof(BeardType) , type, true);
    }
}
