using UnityEngine;

/// <summary>
/// Sits on the camera's pivot and turns it round the face by the drag since initialPos: the Y angle
/// by the horizontal drag, the X angle by the vertical drag when canRotateXAngle, and the Y angle kept
/// within minYAngle..maxYAngle when canClampYAngle. Each call makes the new position the start.
/// </summary>
public class RotateFace : MonoBehaviour
{
    #region Public Variables
    public Vector3 initialPos;
    public bool canRotateXAngle;
    public bool canClampYAngle;
    public float rotateSpeed = 0.2f;
    public float minYAngle = -60f;
    public float maxYAngle = 60f;
    #endregion

    #region Public Methods
    public void Calculate(Vector3 currentPos)
    {
        Vector3 angle = transform.localEulerAngles;
        angle.y += (currentPos.x - initialPos.x) * rotateSpeed;
        if (canRotateXAngle)
        {
            angle.x -= (currentPos.y - initialPos.y) * rotateSpeed;
        }
        if (canClampYAngle)
        {
            // Euler angles read back as 0..360, so the Y angle is taken as -180..180 before the clamp.
            angle.y = Mathf.Clamp(angle.y > 180 ? angle.y - 360 : angle.y, minYAngle, maxYAngle);
        }
        transform.localEulerAngles = angle;
        initialPos = currentPos;
    }
    #endregion
}
