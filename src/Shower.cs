/*
 * Shower tool. A tap plays its particle effect and the shower sound. Deselecting stops both and
 * also calls ToolController's deselect handler. A contact with any collider other than player or
 * devider turns that object's Renderer on and hands the object to ToolController.ToolCollide.
 */
using UnityEngine;

public class Shower : Tools
{
    public ParticleSystem effect;
    #region Unity Callback

    protected override void OnEnable()
    {
        base.OnEnable();
        GameManager.instance.OnSelectTool += Shaving;
        GameManager.instance.OnDeselectTool += OnDeselect;
        // Event handlers run in the order they were added. On deselect, OnDeselect runs first,
        // then ToolController's handler, then StopSound.
        GameManager.instance.OnDeselectTool += ToolController.instance.OnDeselectTool;
        GameManager.instance.OnTapTool += PlaySound;
        GameManager.instance.OnDeselectTool += StopSound;

    }

    private void OnDisable()
    {
        GameManager.instance.OnSelectTool -= Shaving;
        GameManager.instance.OnDeselectTool -= OnDeselect;
        GameManager.instance.OnDeselectTool -= ToolController.instance.OnDeselectTool;
        GameManager.instance.OnTapTool -= PlaySound;
        GameManager.instance.OnDeselectTool -= StopSound;

    }

    #endregion

    #region Logic Tool Collision
    public override void OnCollisionDetection( Collider other)
    {
        if (!IsSelected || canLerp)
            return;

        if ( other.gameObject.tag != Tags.player && other.gameObject.tag != Tags.devider && canDetectCollision)
        {
            other.gameObject.GetComponent<Renderer>().enabled = true;
            ToolController.instance.ToolCollide(other.gameObject);
        }
    }
    #endregion
    private void PlaySound()
    {
        effect.Play();
        SoundController.instance.ShowerSound(true);
    }
    private void StopSound()
    {
        effect.Stop();
        SoundController.instance.ShowerSound(false);
    }


}
