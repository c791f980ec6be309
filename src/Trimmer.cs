/*
 * Trimmer that shortens beards. A contact turns a Large beard piece into Small, gives it material
 * mat, spawns a pooled falling effect and moves its currentBeard entry to the end with type Small.
 * A tap starts the trimmer sound and deselecting stops it, alongside the inherited Shaving and
 * OnDeselect handlers.
 */
using System.Collections.Generic;
using UnityEngine;

public class Trimmer : Tools
{
    public Material mat;
    #region Unity Callback
    protected override void OnEnable()
    {
        base.OnEnable();
        GameManager.instance.OnSelectTool += Shaving;
        GameManager.instance.OnTapTool += PlaySound;
        GameManager.instance.OnDeselectTool += OnDeselect;
        GameManager.instance.OnDeselectTool += StopSound;

    }

    private void OnDisable()
    {
        GameManager.instance.OnSelectTool -= Shaving;
        GameManager.instance.OnDeselectTool -= OnDeselect;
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
            // Small pieces are left unchanged, so holding the trimmer on one piece cuts it once.
            // For example, a Large piece hit three times is shortened on the first hit only.
            if (other.gameObject.GetComponent<Beard>().type == BeardType.Large)
            {
                other.gameObject.GetComponent<Beard>().type = BeardType.Small;
                other.gameObject.GetComponent<MeshRenderer>().material = mat;
                GameObject obj = PoolManager.instance.GetObjectFromPool(GameManager.instance.beardFallEffect, 10);
                obj.transform.position = other.transform.position;
                obj.transform.rotation = Camera.main.transform.parent.rotation;
                string pieceName = other.gameObject.name;
                BeardDetails detail = GameManager.instance.currentBeard.Find(x => x.name == pieceName);
                // Setting the type between Remove and Add leaves a single entry for this piece in
                // the list, now marked Small.
                GameManager.instance.currentBeard.Remove(detail);
                detail.type = BeardType.Small;
                GameManager.instance.currentBeard.Add(detail);
            }
        }
    }

    #endregion
    private void PlaySound()
    {
        SoundController.instance.TrimmerSound(true);
    }
    private void StopSound()
    {
        SoundController.instance.TrimmerSound(false);
    }
}
