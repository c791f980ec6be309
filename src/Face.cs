/*
 * Except on level 1, applies the face material named by the stored NEXT_FACE index (default 1) to
 * this renderer and the eye renderer, then stores a different random index for next time.
 */
using UnityEngine;

public class Face : MonoBehaviour
{
    public Renderer eyeRederer;
    void Start()
    {
        if (LevelController.instance.currentLevelObjective.levelNumber != 1)
        {
            ChangeMaterial();
        }
    }

    void ChangeMaterial()
    {
        Material mat = (Material)Resources.Load("Material/Face " + PlayerPrefs.GetInt(Utility.NEXT_FACE, 1));
        int value=ProduceRandomNumber();
        PlayerPrefs.SetInt(Utility.NEXT_FACE, value);
        GetComponent<Renderer>().material = mat;
        eyeRederer.material = mat;
    }

    int ProduceRandomNumber()
    {
        // Range's integer max is exclusive, giving 1 to 3; drawing the stored index draws again.
        int number = Random.Range(1, 4);
        if(PlayerPrefs.GetInt(Utility.NEXT_FACE, 1) != number)
        {
            return number;
        }
        else
        {
            number = ProduceRandomNumber();
        }
        return number;
    }
}
