/*
 * Runs the beard wash task: it spawns the current beard, shows one wash tool at a time and moves
 * to the next tool once enough beard pieces have been touched. OnEnable builds the beard from the
 * saved style and the level's beard list. It then removes the tools whose indices are listed in
 * the task's washtool and listens for GameManager's camera event to return to the first tool. Each
 * tool collision disables a piece's collider and counts it. When the count passes three quarters
 * of the pieces under allbeardparent, OnDeselectTool advances to the next tool. After the last
 * tool it plays the task animation and raises OnCompleteBeardWash.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ToolController : MonoBehaviour
{

    #region Public Variables
    public static ToolController instance;
    public List<GameObject> uiTools;
    public GameObject allbeardparent;
    public Animator taskAnimator;
    /// <summary>
    /// Setting the index also resets the hit counter, re-enables every collider under
    /// allbeardparent and shows only the tool at that index. An index equal to uiTools.Count hides
    /// every tool.
    /// </summary>
    public int ActiveToolIndex
    {
        set { 
            activeToolIndex = value;
            ResetAllData();
        }
        get { 
            return activeToolIndex;}
    }

    public event Action OnCompleteBeardWash;
    #endregion

    #region Private Variables
    private int counter, activeToolIndex;
    #endregion
    LevelController m_LevelController;
    public Material smallBeardMat;
    public Material mediumBeardMat;

	void Awake ()
    {
        instance = this;
        // The reference is copied during Awake, so LevelController.instance must already be set by
        // then.
        m_LevelController = LevelController.instance;
    }

    void OnEnable()
    {
        #region Highlevel Level
        // Only levels numbered below 26 spawn a beard here.
        if (LevelController.instance.currentLevelObjective.levelNumber < 26)
        {
            string currentBeard = PlayerPrefs.GetString(Utility.LAST_BEARD_STYLE);

            var goBeard = (GameObject)Instantiate(Resources.Load("BeardStylesWithoutCollider/" + currentBeard));
            GameManager.instance.beardParent = goBeard.transform;

            if (currentBeard.Contains("Small_Beard"))
            {
                
                for (int i = 0; i < m_LevelController.currentBeardForBeardWash.Count; i++)
                {
                    // Small beard prefabs number their children from 1, so a piece named "5" maps
                    // to child 4. The other styles below use the name as the child index directly.
                    GameObject beard = goBeard.transform.GetChild(int.Parse(m_LevelController.currentBeardForBeardWash[i].name) - 1).gameObject;
                    beard.SetActive(true);
                    beard.GetComponent<Beard>().type = m_LevelController.currentBeardForBeardWash[i].type;
                    if (m_LevelController.currentBeardForBeardWash[i].type == BeardType.Big)
                    {
                        beard.GetComponent<MeshRenderer>().material = smallBeardMat;
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_LevelController.currentBeardForBeardWash.Count; i++)
                {
                    GameObject beard = goBeard.transform.GetChild(int.Parse(m_LevelController.currentBeardForBeardWash[i].name)).gameObject;
                    beard.SetActive(true);
                    beard.GetComponent<Beard>().type = m_LevelController.currentBeardForBeardWash[i].type;
                    if (m_LevelController.currentBeardForBeardWash[i].type == BeardType.Big)
                    {
                        beard.GetComponent<MeshRenderer>().material = mediumBeardMat;
                    }
                }
            }
        }
        #endregion

        RandomizeTools();

        GameManager.instance.OnCompleteDollyCamera += ResetToolIndex;
    }

    void RandomizeTools()
    {
        for(int i = 0; i < m_LevelController.currentTask.washtool.Count;i++)
        {
            // Removal runs from the end of washtool backwards. With ascending indices such as 1
            // and 3, index 3 is removed first, so index 1 still points at the same tool.
            uiTools.RemoveAt(m_LevelController.currentTask.washtool[m_LevelController.currentTask.washtool.Count - i - 1]);
        }
    }

    void OnDisable()
    {
        GameManager.instance.OnCompleteDollyCamera -= ResetToolIndex;
    }

    public void ResetToolIndex()
    {
        ActiveToolIndex = 0;
    }

    void EnableDisableCollider(bool value)
    {
        foreach (Transform child in allbeardparent.transform)
        {
            child.GetComponent<Collider>().enabled = value;
        }
    }
    void DisablewaterDrops(bool value)
    {
        foreach (Transform child in allbeardparent.transform)
        {
            child.GetComponent<Renderer>().enabled = value;
        }
    }
    void ResetAllData()
    {
        counter = 0;
        EnableDisableCollider(true);
        for (int i = 0; i < uiTools.Count; i++)
        {
            if (i != ActiveToolIndex)
            {
                uiTools[i].SetActive(false);
            }
            else
            {
                uiTools[i].SetActive(true);
            }
        }
    }

    public void OnDeselectTool()
    {
        // More than three quarters of the pieces must be hit: with 20 pieces, counter must reach
        // 16.
        if (allbeardparent.transform.childCount * (0.75f) < counter)
        {
            GameManager.instance.DisableAllTool();

            if (this.uiTools[ActiveToolIndex].gameObject.name == "TOWEL")
            {
                DisablewaterDrops(false);
            }
            ActiveToolIndex = ActiveToolIndex + 1;
        }

        // After the last tool the index equals uiTools.Count, which starts the completion
        // coroutine.
        if (ActiveToolIndex == uiTools.Count)
        {
            StartCoroutine("BeardWashCompletd");
        }
    }
          public IEnumerator BeardWashCompletd()
                {
                    taskAnimator.SetBool("TaskComplete", true);
                    yield return new WaitForSeconds(5);
                    OnCompleteBeardWash?.Invoke();
                }

    public void ToolCollide(GameObject other)
    {
        // Disabling the collider makes each piece count only once per tool, and ResetAllData turns
        // the colliders back on for the next tool.
        other.gameObject.GetComponent<Collider>().enabled = false;

        counter++;
    }
}
