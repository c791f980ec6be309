/*
 * Trimmer for free barber mode. It shortens Large beard pieces like the regular trimmer, but picks
 * the short material from lMat by the piece's color. When a FreeBarberModeController is present,
 * it also wipes foam off. A tap starts the trimmer sound and deselecting stops it, alongside the
 * inherited Shaving and OnDeselect handlers.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrimmerFreeMode : Tools
{
    public Material mat;
    public List<Material> lMat;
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

        // Foam and Scratch are excluded here, so those objects are left to the foam branch below
        // or ignored.
        if (other.gameObject.tag != Tags.player && other.gameObject.tag != Tags.Foam &&other.gameObject.tag != Tags.Scratch && other.gameObject.tag != Tags.devider && canDetectCollision)
        {
            if (other.gameObject.GetComponent<Beard>().type == BeardType.Large)
            {
                other.gameObject.GetComponent<Beard>().type = BeardType.Small;
                // Colors map to lMat by position, from color1 using lMat[0] to color5 using
                // lMat[4]. A color5 piece therefore needs lMat to hold at least five materials. A
                // color outside these five keeps its current material.
                if (other.gameObject.GetComponent<Beard>().color == BeardColor.color1)
                {
                    other.gameObject.GetComponent<MeshRenderer>().material = lMat[0];
                }
                else if (other.gameObject.GetComponent<Beard>().color == BeardColor.color2)
                {
                    other.gameObject.GetComponent<MeshRenderer>().material = lMat[1];
                }
                else if (other.gameObject.GetComponent<Beard>().color == BeardColor.color3)
                {
                    other.gameObject.GetComponent<MeshRenderer>().material = lMat[2];
                }
                else if (other.gameObject.GetComponent<Beard>().color == BeardColor.color4)
                {
                    other.gameObject.GetComponent<MeshRenderer>().material = lMat[3];
                }
                else if (other.gameObject.GetComponent<Beard>().color == BeardColor.color5)
                {
                    other.gameObject.GetComponent<MeshRenderer>().material = lMat[4];
                }
                GameObject obj = PoolManager.instance.GetObjectFromPool(GameManager.instance.beardFallEffect, 10);
                obj.transform.position = other.transform.position;
                obj.transform.rotation = Camera.main.transform.parent.rotation;
                string pieceName = other.gameObject.name;
                // The entry is moved to the end of currentBeard with type Small, which keeps it in
                // step with the Beard component changed above.
                BeardDetails detail = GameManager.instance.currentBeard.Find(x => x.name == pieceName);
                GameManager.instance.currentBeard.Remove(detail);
                detail.type = BeardType.Small;
                GameManager.instance.currentBeard.Add(detail);
            }
        }


        // Unlike the beard branch, this one does not check canDetectCollision. Foam is cleared
        // whenever the tool is selected and not lerping while a FreeBarberModeController exists.
        if (FreeBarberModeController.instance != null  && other.gameObject.tag == Tags.Foam)
        {
            other.gameObject.GetComponent<MeshRenderer>().enabled = false;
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
