/*
 * Animates two blend shapes on one skinned mesh: shape 0 blinks in a loop begun at Start, and
 * shape 1 plays a one-shot pain face when FacePain is started. Both step an integer weight by a
 * fixed amount each frame, clamped to 0–100.
 */
using System.Collections;
using UnityEngine;

public class EyeAnimation : MonoBehaviour {
    private SkinnedMeshRenderer skinRenderer;
    public bool facepain;
    public int eyeDownSpeed = 2;
    public int eyeUpSpeed = 5;

    public float gapBetweenAnim = 5;
    public float stayTime = 0.2f;

    //face angry
    public int facedownspeed = 2;
    public int faceupspeed = 5;
    void Start () {
        skinRenderer = GetComponent<SkinnedMeshRenderer>();
        StartCoroutine(EyeBlink());
	}

    IEnumerator EyeBlink()
    {
        int d = 0;

        // With eyeDownSpeed 2 the loop exits at d = 102; the weight written is held at 100.
        while (d <= 100)
        {
            d += eyeDownSpeed;
            skinRenderer.SetBlendShapeWeight(0, Mathf.Clamp(d, 0, 100));
            yield return null;
        }
        yield return new WaitForSeconds(stayTime);
        // Going up by 5 from 102 stops at -3; the weight written is held at 0.
        while (d > 0)
        {
            d -= eyeUpSpeed;
            skinRenderer.SetBlendShapeWeight(0, Mathf.Clamp(d, 0, 100));
            yield return null;
        }

        yield return new WaitForSeconds(gapBetweenAnim);
        // Starting a fresh coroutine here repeats the blink, so it runs for as long as the object
        // stays active.
        StartCoroutine(EyeBlink());
    }

    //face angry
    public IEnumerator FacePain()
    {
        // The flag reads true for the whole animation and drops back to false only after the face
        // has relaxed.
        facepain = true;
        int d = 0;

        // With the default speeds 2 and 5, the face closes over 51 frames and relaxes over 21.
        while (d <= 100)
        {
            d += facedownspeed;
            skinRenderer.SetBlendShapeWeight(1, Mathf.Clamp(d, 0, 100));
            yield return null;
        }
        yield return new WaitForSeconds(0);
        while (d > 0)
        {
            d -= faceupspeed;
            skinRenderer.SetBlendShapeWeight(1, Mathf.Clamp(d, 0, 100));
            yield return null;
        }

        facepain = false;

    }

}
