/*
 * Tracks a two-stage hair tool over the children of allShortHairParent. ToolCollide counts each
 * child once by disabling its collider. On release, more than 90 percent counted with the first
 * tool advances to the second. Changing ActiveToolIndex resets the count, re-enables the colliders
 * and shows only that stage's UI tool.
 */
using System.Collections.Generic;
using UnityEngine;

public class HairToolController : MonoBehaviour{

    public static               HairToolController  instance;
    public List<                GameObject>         uiTools;
                                int                 counter;
                                int                 activeToolIndex;
                                int                 shortHairChildCount;
    public                      GameObject          allShortHairParent;
    public          Animator                        taskAnimator;
     

    /// <summary>
    /// The setter always runs ResetAllData, even when the value is unchanged.
    /// </summary>
    public int ActiveToolIndex{
        get{
            return activeToolIndex;
        }
        set{
            Debug.Log("HIIIII.....");
            activeToolIndex        = value;
            ResetAllData();
        }
    }



    void Awake(){
        if(allShortHairParent != null){
            Countinghair();
        }
    }
    public void Countinghair(){
        // instance is set only here, so it stays null when allShortHairParent is not assigned.
        instance                                = this;
        shortHairChildCount                     = allShortHairParent.transform.childCount;
    }
    void OnEnable(){
        // Requires GameManager.instance to be set when this enables; finishing the dolly move
        // resets to stage 0.
        GameManager.instance.OnCompleteDollyCamera    += ResetToolIndex;
    }
    void OnDisable(){
        GameManager.instance.OnCompleteDollyCamera    -= ResetToolIndex;
    }

    public void ResetToolIndex(){
        ActiveToolIndex         = 0;
    }

    void EnableDisableCollider(bool value){
        foreach(Transform allParticles in allShortHairParent.transform){
            allParticles.GetComponent<Collider>().enabled     = value;
        }
    }
    void ResetAllData(){
        counter                 = 0;
        EnableDisableCollider(true);
        for(int i = 0; i < uiTools.Count; i++){
            if(i != ActiveToolIndex){
                uiTools[i].SetActive(false);
            }else{
                uiTools[i].SetActive(true);
                
            }
        }
        
    }

    public void OnDeselectTool(){
        // With 40 hairs the threshold is 36, so counter must reach 37.
        if((shortHairChildCount * 0.9f) < counter && ActiveToolIndex == 0){
            GameManager.instance.DisableAllTool();
            ActiveToolIndex++;                                                 
        }
    }

    public void ToolCollide(GameObject other){
        other.gameObject.GetComponent<Collider>().enabled  = false;
        counter++;
    }

    /// <summary>
    /// Stage 0 maps to 0 to 0.5 and stage 1 to 0.5 to 1: with 40 hairs and 20 counted, stage 0
    /// gives 0.25 and stage 1 gives 0.75.
    /// </summary>
    public float CalculatingResult(){
        if(ActiveToolIndex == 0){
            return (counter * 1f/(shortHairChildCount*1f))/2f;
        }else{
            return 0.5f+(counter * 1f/(shortHairChildCount*1f))/2f;
        }
        
    }
}
