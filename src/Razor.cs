/*
 * Razor tool. A contact removes a beard piece from the face and from GameManager.currentBeard and
 * spawns a pooled falling effect. When a FreeBarberModeController exists, a fast swipe also
 * reveals scratch marks and foam is cleared. Selection and deselection are wired to the inherited
 * Shaving and OnDeselect handlers.
 */
using System.Collections.Generic;
using UnityEngine;

public class Razor : Tools
{
    public float swipeVelocity;
    public GameObject face;
   private float timeleft;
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

        // Foam and Scratch objects are kept out of this branch so they reach their own checks
        // below. Every other collider that is not player or devider is treated as a beard piece.
        if (other.gameObject.tag != Tags.player && other.gameObject.tag != Tags.Foam && other.gameObject.tag != Tags.Scratch && other.gameObject.tag != Tags.devider && canDetectCollision)
        {
            GameObject obj = null;
            // Large pieces use beardFallEffect. Any other type uses smallBeardFallEffect.
            if(other.gameObject.GetComponent<Beard>().type==BeardType.Large)
            {
                obj = PoolManager.instance.GetObjectFromPool(GameManager.instance.beardFallEffect, 10);
            }
            else
            {
                obj = PoolManager.instance.GetObjectFromPool(GameManager.instance.smallBeardFallEffect, 10);
            }
            SoundController.instance.RazorSound();
            obj.transform.position = other.transform.position;
            obj.transform.rotation = Camera.main.transform.parent.rotation;
            other.gameObject.SetActive(false);
            string pieceName = other.gameObject.name;
            // The entry is matched by GameObject name, so the first entry with that name is the
            // one removed.
            BeardDetails detail = GameManager.instance.currentBeard.Find(x => x.name == pieceName);
            GameManager.instance.currentBeard.Remove(detail);

        }


        // A scratch is revealed only when the swipe speed magnitude is above 0.035. A slower pass
        // over the same spot leaves it hidden.
        if ( FreeBarberModeController.instance != null&& other.gameObject.tag == Tags.Scratch&&canDetectCollision&&v2SwipeSpeed.magnitude>.035f)
        {
            if (FreeBarberModeController.instance != null)
            {
                Debug.Log("SpeedExceed....................");
               other.gameObject.GetComponent<MeshRenderer>().enabled = true;
               
               // The pain sound and the FacePain coroutine start only while facepain is false, so
               // hits while it is set do not start a second coroutine.
               if(!face.GetComponent<EyeAnimation>().facepain)
                   { 
                       SoundController.instance.FaceCutPain();
                       StartCoroutine(face.GetComponent<EyeAnimation>().FacePain());
                   }
                
            }
        }
        if(FreeBarberModeController.instance != null && other.gameObject.tag == Tags.Foam&&canDetectCollision)
        {
            other.gameObject.GetComponent<MeshRenderer>().enabled = false;
        }
        
    }

    #endregion
}
