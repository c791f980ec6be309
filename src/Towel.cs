/*
 * Towel tool that wipes objects. Each contact with a collider other than player or devider plays
 * the towel sound, passes the object to ToolController.ToolCollide and then hides its Renderer.
 * Deselecting also runs ToolController's deselect handler after the inherited OnDeselect.
 */
using UnityEngine;

public class Towel : Tools
{
    #region Unity Callback

    protected override void OnEnable()
    {
        base.OnEnable();
        GameManager.instance.OnSelectTool += Shaving;
        GameManager.instance.OnDeselectTool += OnDeselect;
        GameManager.instance.OnDeselectTool += ToolController.instance.OnDeselectTool;
    }

    private void OnDisable()
    {
        GameManager.instance.OnSelectTool -= Shaving;
        GameManager.instance.OnDeselectTool -= OnDeselect;
        GameManager.instance.OnDeselectTool -= ToolController.instance.OnDeselectTool;
    }

    #endregion

    #region Logic Tool Collision
    public override void OnCollisionDetection(Collider other)
    {
        if (!IsSelected || canLerp)
            return;

        if (other.gameObject.tag!=Tags.player&&other.gameObject.tag!=Tags.devider && canDetectCollision)
        {
            SoundController.instance.TowelSound();
            ToolController.instance.ToolCollide(other.gameObject);
            // The Renderer is hidden after ToolCollide, so ToolController receives the object
            // while it is still visible.
            other.gameObject.GetComponent<Renderer>().enabled=false;
        }
    }
    #endregion
}
