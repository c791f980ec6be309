/*
 * Scissor for the new haircut. Each contact with a collider that is not player or devider spawns a
 * pooled falling effect, passes the object to HairToolController when one exists and deactivates
 * the object. Pieces named child0 or child1 are only hidden. Every other piece also has its entry
 * removed from GameManager.currentBeard by name. Tapping and deselecting drive the Animator's
 * Scissor integer and the scissor sound, and deselecting also notifies HairToolController.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScissorForNewHairCut : Tools
{
    public Animator anim;
    #region Unity Callback

    protected override void OnEnable()
    {
        base.OnEnable();
        GameManager.instance.OnSelectTool += Shaving;
        GameManager.instance.OnTapTool += ScissorAnimPlay;
        GameManager.instance.OnDeselectTool += OnDeselect;
        GameManager.instance.OnDeselectTool += ScissorAnimStop;

    }

    private void OnDisable()
    {
        GameManager.instance.OnSelectTool -= Shaving;
        GameManager.instance.OnTapTool -= ScissorAnimPlay;
        GameManager.instance.OnDeselectTool -= ScissorAnimStop;
        GameManager.instance.OnDeselectTool -= OnDeselect;


    }

    #endregion

    #region Logic Tool Collision
    public override void OnCollisionDetection(Collider other)
    {
        if (!IsSelected || canLerp)
            return;

        if (other.gameObject.tag != Tags.player && other.gameObject.tag != Tags.devider && canDetectCollision)
        {
            GameObject obj = PoolManager.instance.GetObjectFromPool(GameManager.instance.beardFallEffect, 10);
            obj.transform.position = other.transform.position;
            obj.transform.rotation = Camera.main.transform.parent.rotation;
            if (HairToolController.instance != null)
            {
                HairToolController.instance.ToolCollide(other.gameObject);
            }
            string pieceName = other.gameObject.name;
            // child0 and child1 skip the currentBeard lookup, so they never change that list. Both
            // branches still deactivate the object.
            if (pieceName == "child1" || pieceName == "child0")
            {
                other.gameObject.SetActive(false);
            }
            else
            {
                // The first entry whose name matches is the one removed.
                BeardDetails detail = GameManager.instance.currentBeard.Find(x => x.name == pieceName);
                GameManager.instance.currentBeard.Remove(detail);
                other.gameObject.SetActive(false);
            }
        }
    }

    #endregion

    #region Public callbacks
    private void ScissorAnimPlay()
    {
        anim.SetInteger("Scissor", 1);
        PlaySound();
    }
    private void ScissorAnimStop()
    {
        anim.SetInteger("Scissor", 0);
        StopSound();

        // Without a HairToolController, deselecting only resets the animation and stops the sound.
        if (HairToolController.instance != null)
        {
            HairToolController.instance.OnDeselectTool();
        }
    }
    #endregion
    private void PlaySound()
    {
        SoundController.instance.ScissorSound(true);
    }
    private void StopSound()
    {
        SoundController.instance.ScissorSound(false);
    }
}
