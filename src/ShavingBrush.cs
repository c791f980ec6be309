/*
 * Shaving brush that applies foam. While selected, touching an object tagged Foam turns its
 * MeshRenderer on, and any other collider is ignored. Selection and deselection go to the
 * inherited Shaving and OnDeselect handlers.
 */
using UnityEngine;

public class ShavingBrush : Tools
{
    public Material whitemat;
    #region Unity Callback
    protected override void OnEnable()
    {
        base.OnEnable();
        GameManager.instance.OnSelectTool += Shaving;
        GameManager.instance.OnDeselectTool += OnDeselect;

    }
    private void OnDisable()
    {
        GameManager.instance.OnSelectTool -= Shaving;
        GameManager.instance.OnDeselectTool -= OnDeselect;

    }
    #endregion

    #region Logic Tool Collision
    public override void OnCollisionDetection(Collider other)
    {
        if (!IsSelected || canLerp)
            return;

        if (other.gameObject.tag == Tags.Foam&&canDetectCollision)
        {
            other.gameObject.GetComponent<MeshRenderer>().enabled = true;
        }
    }

    #endregion
}
