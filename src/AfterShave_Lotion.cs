/*
 * Makes the after-shave tool a selectable tool. While the tool is selected, it passes each touched
 * object other than the player or divider objects to ToolController. Each tap plays a particle
 * effect with its sound, and deselection stops both.
 */
using UnityEngine;

public class AfterShave_Lotion : Tools
{
    public ParticleSystem effect;

    protected override void OnEnable()
    {
        base.OnEnable();
        GameManager.instance.OnSelectTool += Shaving;
        GameManager.instance.OnDeselectTool += OnDeselect;
        // Deselecting also notifies ToolController. OnDisable removes each handler added here, so
        // the events stop calling this tool once it is disabled.
        GameManager.instance.OnDeselectTool += ToolController.instance.OnDeselectTool;

        GameManager.instance.OnTapTool += PlaySound;
        GameManager.instance.OnDeselectTool += StopSound;
    }
    void OnDisable()
    {
        GameManager.instance.OnSelectTool -= Shaving;
        GameManager.instance.OnDeselectTool -= OnDeselect;
        GameManager.instance.OnDeselectTool -= ToolController.instance.OnDeselectTool;

        GameManager.instance.OnTapTool -= PlaySound;
        GameManager.instance.OnDeselectTool -= StopSound;
    }

    public override void OnCollisionDetection(Collider other)
    {
        // Touches are ignored unless the tool is selected and canLerp is false.
        if (!IsSelected || canLerp)
            return;

        if (other.gameObject.tag != Tags.player && other.gameObject.tag != Tags.devider
        && canDetectCollision)
        {
            ToolController.instance.ToolCollide(other.gameObject);
        }

    }

    void PlaySound()
    {
        effect.Play();
        SoundController.instance.AfterShavingSound(true);
    }
    void StopSound()
    {
        effect.Stop();
        SoundController.instance.AfterShavingSound(false);
    }


}
