/*
 * Hair scissor tool. Each contact with a collider that is not player or devider spawns a pooled
 * falling effect and passes the object to HairToolController when one exists. The object's entry
 * is then dropped from GameManager.currentBeard and the object is deactivated. Tapping sets the
 * Animator's Scissor integer to 1 and starts the scissor sound. Deselecting sets it back to 0,
 * stops the sound and notifies HairToolController.
 */
using System.Collections.Generic;
using UnityEngine;


public class Scissor : Tools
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

        // No Beard type check is made, so every qualifying collider is cut on its first contact.
        if (other.gameObject.tag != Tags.player && other.gameObject.tag != Tags.devider && canDetectCollision)
        {
            GameObject obj = PoolManager.instance.GetObjectFromPool(GameManager.instance.beardFallEffect, 10);
            obj.transform.position = other.transform.position;
            obj.transform.rotation = Camera.main.transform.parent.rotation;
            if (HairToolController.instance != null)
            {
                HairToolController.instance.ToolCollide(other.gameObject);
            }
            // The entry is looked up by GameObject name, so when names repeat, the first matching
            // entry is the one removed.
            string pieceName = other.gameObject.name;
            BeardDetails detail = GameManager.instance.currentBeard.Find(x => x.name == pieceName);
            GameManager.instance.currentBeard.Remove(detail);

            other.gameObject.SetActive(false);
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

        // The null check lets this tool run where no HairToolController exists. Deselection then
        // only resets the animation and the sound.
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
