/*
 * Hemostatic pencil tool that hides the mesh of each Scratch-tagged object it touches, but only
 * while it is selected and canLerp is false.
 */
using UnityEngine;

public class HemostaticPencil : Tools
{
    public float swipeVelocity;



    protected override void OnEnable()
    {
        base.OnEnable();


        GameManager.instance.OnSelectTool += Shaving;
        GameManager.instance.OnDeselectTool += OnDeselect;

    }
    void OnDisable()
    {
        GameManager.instance.OnSelectTool -= Shaving;
        GameManager.instance.OnDeselectTool -= OnDeselect;
    }
    public override void OnCollisionDetection(Collider other)
    {
        if (!IsSelected || canLerp)
            return;

        if (other.gameObject.tag == Tags.Scratch && canDetectCollision)
        {
            // Only the renderer is turned off, so the scratch object and its collider stay in the
            // scene.
            other.gameObject.GetComponent<MeshRenderer>().enabled = false;
        }

    }



}
