/*
 * Comb tool that acts on anything it touches except the player or divider: it plays the comb
 * sound, hands the object to HairToolController and makes its mesh visible. Deselection also
 * notifies HairToolController.
 */
using UnityEngine;

public class Comb : Tools
{
    protected override void OnEnable()
    {
        base.OnEnable();
        GameManager.instance.OnSelectTool += Shaving;
        GameManager.instance.OnDeselectTool += OnDeselect;
        GameManager.instance.OnDeselectTool += HairToolController.instance.OnDeselectTool;

    }

    void OnDisable()
    {
        GameManager.instance.OnSelectTool -= Shaving;
        GameManager.instance.OnDeselectTool -= OnDeselect;
        GameManager.instance.OnDeselectTool -= HairToolController.instance.OnDeselectTool;
    }

    public override void OnCollisionDetection(Collider other)
    {
        if (!IsSelected || canLerp)
            return;

        if (other.gameObject.tag != Tags.player && other.gameObject.tag != Tags.devider && canDetectCollision)
        {
            SoundController.instance.CombSound();
            HairToolController.instance.ToolCollide(other.gameObject);
            // Enabling the renderer reveals a hidden piece the comb passes over; pieces that are
            // already visible stay visible.
            other.gameObject.GetComponent<MeshRenderer>().enabled = true;
        }
    }


}
