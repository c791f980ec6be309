/*
 * Drives a Cinemachine tracked-dolly virtual camera along its path at start, with one coroutine
 * moving the path position from 0 to 3 over a set time.
 */
using System.Collections;
using UnityEngine;
using Cinemachine;
public class DollyCamera : MonoBehaviour {
    public CinemachineVirtualCamera vCam;
    public float totalTime = 14;
    public float speed = 5;
    private void Start()
    {
        vCam = GetComponent<CinemachineVirtualCamera>();
        vCam.GetCinemachineComponent<CinemachineTrackedDolly>().m_PathPosition = 0;
        StartCoroutine(MoveDollyCamera());
    }

    IEnumerator CheckCameraMove()
    {
        while (vCam.GetCinemachineComponent<CinemachineTrackedDolly>().m_PathPosition < 3)
        {
            yield return null;
        }
        
        Debug.Log("Complete ...........");
        Camera.main.GetComponent<CinemachineBrain>().enabled = false;
        yield break;
    }

    IEnumerator MoveDollyCamera()
    {
        
        float t = 0;
        while (t < 1)
        {
            // t rises by speed/totalTime per second, so the defaults 5 and 14 reach t = 1 after
            // 2.8 seconds.
            t += Time.deltaTime / totalTime * speed;

            vCam.GetCinemachineComponent<CinemachineTrackedDolly>().m_PathPosition = Mathf.Lerp(0, 3, t);
            yield return null;
        }
    }

}
