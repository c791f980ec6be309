/*
 * Perfume tool. While enabled, it joins the shared GameManager tool events. A tap starts its
 * particle effect and the perfume sound, and deselecting stops both. Contacts with anything other
 * than Tags.player or Tags.devider are forwarded to ToolController. OnEnable and OnDisable add and
 * remove the same handlers, so enabling the tool again does not double any call.
 */
using UnityEngine;

public class Perfume : Tools
{
    public ParticleSystem effect;
    #region Unity Callback

    protected override void OnEnable()
    {
        base.OnEnable();
        GameManager.instance.OnSelectTool += Shaving;
        GameManager.instance.OnDeselectTool += OnDeselect;
        // ToolController.instance must already exist when the tool is enabled, because its method
        // is bound here as a handler.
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
    public override void OnCollisionDetection(Collider other)
    {
        if (!IsSelected || canLerp)
            return;

        if (other.gameObject.tag != Tags.player && other.gameObject.tag != Tags.devider && canDetectCollision)
        {
            ToolController.instance.ToolCollide(other.gameObject);
        }
    }
    #endregion

    private void PlaySound()
    {
        effect.Play();
        SoundController.instance.PerfumeSound(true);
    }
    private void StopSound()
    {
        effect.Stop();
        SoundController.instance.PerfumeSound(false);
    }
}
