/*
 * Recolors the hair and beard pieces the brush touches. ChooseColor uses one color index to pick a
 * material for each hair or beard and long or short combination from parallel lists.
 * OnCollisionDetection then applies the matching material and stores the index on the piece's
 * Beard component as its color. Until ChooseColor runs, the four materials are whatever is
 * assigned to those fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ColorBrush : Tools
{
    public List<Material> lLongHMat;
    public List<Material> lLongbMat;
    public List<Material> lShortbMat;
    public Material hLongMat,bLongMat,hShortMat,bShortMat;
    public GameObject colorChoosePanel;
    public List<GameObject> trimmers;
    public GameObject colorportionOfTool;
    public int Colorno;
    public List<Material> colorbrush;

    protected override void OnEnable()
    {
        base.OnEnable();
        GameManager.instance.OnSelectTool += Shaving;
        GameManager.instance.OnDeselectTool += OnDeselect;
    }

    void OnDisable()
    {
        GameManager.instance.OnSelectTool -= Shaving;
        GameManager.instance.OnDeselectTool -= OnDeselect;
    }

    public override void OnCollisionDetection(Collider other)
    {
        if (!IsSelected || canLerp)
            return;

        // The Hair or Beard tag chooses between the h and b materials, and the Beard type picks
        // long or short. Types other than Large and Short leave the piece unchanged.
        if (other.gameObject.tag == Tags.Hair && canDetectCollision)
        {
            if (other.gameObject.GetComponent<Beard>().type == BeardType.Large)
            {
                ColoringFunctionality(other, hLongMat);
            }
            else if (other.gameObject.GetComponent<Beard>().type == BeardType.Short)
            {
                ColoringFunctionality(other, hShortMat);
            }
        }
        else if (other.gameObject.tag == Tags.Beard && canDetectCollision)
        {
            if (other.gameObject.GetComponent<Beard>().type == BeardType.Large)
            {
                ColoringFunctionality(other, bLongMat);
            }
            else if (other.gameObject.GetComponent<Beard>().type == BeardType.Short)
            {
                ColoringFunctionality(other, bShortMat);
            }
        }
    }

    private void ColoringFunctionality(Collider other, Material mat)
    {
        other.gameObject.GetComponent<MeshRenderer>().material = mat;
        // The stored enum value is the raw index passed to ChooseColor, so index 2 stores
        // BeardColor value 2.
        other.gameObject.GetComponent<Beard>().color = (BeardColor)Colorno;
    }

    public void ChooseColor(int no)
    {
        // The same index selects from every material list, so the lists must share one ordering
        // and be long enough for it. The brush tip reads colorbrush at no - 1, one position lower.
        hLongMat = lLongHMat[no];
        bLongMat = lLongbMat[no];
        bShortMat = lShortbMat[no];
        hShortMat = lShortbMat[no];
        Colorno=no;
        colorportionOfTool.GetComponent<MeshRenderer>().material = colorbrush[no - 1];
    }


    public void CloseColorPanel()
    {
        colorChoosePanel.GetComponent<Animator>().SetTrigger("ColorPanelClose");
        // The close animation is triggered first, and the panel is deactivated one second later,
        // which leaves time for it to play.
        StartCoroutine(CloseColorCoroutine());

    }
    IEnumerator CloseColorCoroutine()
    {
        yield return new WaitForSeconds(1f);
        colorChoosePanel.SetActive(false);
    }



    void PlaySound()
    {
        SoundController.instance.TrimmerSound(true);
    }
    void StopSound()
    {
        SoundController.instance.TrimmerSound(false);
    }



}
