/*
 * Scissor that shortens beards. A contact turns a Large beard piece into a Small one, swaps its
 * material to mat, spawns a pooled falling effect and updates the piece's entry in
 * GameManager.currentBeard. Taps and deselection drive the Animator's Scissor integer, the scissor
 * sound and HairToolController in the same way as the hair scissor.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScissorForBeardCut : Tools
{
    public Animator anim;
    public Material mat;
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
            // Only Large pieces react, so each piece is shortened once. A second pass over the
            // same piece finds it Small and does nothing.
            if (other.gameObject.GetComponent<Beard>().type == BeardType.Large)
            {
                // The Beard component's type is changed here and the list entry's type below,
                // which keeps the two in step.
                other.gameObject.GetComponent<Beard>().type = BeardType.Small;
                other.gameObject.GetComponent<MeshRenderer>().material = mat;
                GameObject obj = PoolManager.instance.GetObjectFromPool(GameManager.instance.beardFallEffect, 10);
                obj.transform.position = other.transform.position;
                obj.transform.rotation = Camera.main.transform.parent.rotation;
                string pieceName = other.gameObject.name;
                BeardDetails detail = GameManager.instance.currentBeard.Find(x => x.name == pieceName);
              
                // Removing the entry, setting its type and adding it back leaves one entry for
                // this piece at the end of currentBeard, now marked Small.
                GameManager.instance.currentBeard.Remove(detail);
                detail.type = BeardType.Small;
                GameManager.instance.currentBeard.Add(detail);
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
