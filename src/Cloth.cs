/*
 * Gives the material a random color from allcolor at start, setting both its main color and its
 * _Diffusecolor shader property.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cloth : MonoBehaviour {
    public List<Color> allcolor;
    public Material mat;
	// Use this for initialization
	void Start () {
        SetClothColor();
	}
	
    void SetClothColor()
    {
        int rand = Random.Range(0, allcolor.Count);
        mat.color = allcolor[rand];
        mat.SetColor("_Diffusecolor", allcolor[rand]);
    }
}
