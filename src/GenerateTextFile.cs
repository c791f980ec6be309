/*
 * Builds a text listing of this object's active children and their beard type values, then writes
 * it to a file only if that file doesn't exist yet. FlipObjectState and ActivateAndChangeMaterial
 * change which children are active, so calling them before ReadAllBeard changes which lines get
 * written.
 */
using UnityEngine;
using System.IO;

public class GenerateTextFile : MonoBehaviour
{
    public string fileName;
    public Material smallBeard;

    public string data = string.Empty;
    public string basePath = string.Empty;

    public void ReadAllBeard()
    {
        // Cleared first so a repeated call doesn't append to the previous listing.
        data = string.Empty;
        for (int i = 0; i < this.transform.childCount; i++)
        {
            if (this.transform.GetChild(i).gameObject.activeInHierarchy == true)
            {
                Debug.Log(i);
                // Each line is the child's name, a dash and the enum's integer value, e.g. a child
                // named 12 with type value 2 gives "12-2".
                data = data + this.transform.GetChild(i).gameObject.name + "-" + ((int)this.transform.GetChild(i).GetComponent<Beard>().type) + "\n";
            }
        }

        // An existing file is left untouched. The path is a plain concatenation, so basePath needs
        // its own trailing separator.
        if (File.Exists(basePath + fileName))
        {
            Debug.Log("NOt.Coming");
        }
        else
        {
            StreamWriter writer = File.CreateText(basePath + fileName);
            writer.Write(data);
            writer.Close();
            Debug.Log(fileName + " File write complete");
        }
    }

    public void FlipObjectState()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            // Reads activeInHierarchy, so if this object itself is inactive, every child reads
            // false and is set active.
            this.transform.GetChild(i).gameObject.SetActive(!this.transform.GetChild(i).gameObject.activeInHierarchy);
        }
    }


    public void ActivateAndChangeMaterial()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            if (this.transform.GetChild(i).gameObject.activeInHierarchy == false)
            {
                // Each hidden child is switched on, given the smallBeard material and marked Small
                // through its Hair component.
                this.transform.GetChild(i).gameObject.SetActive(true);

                this.transform.GetChild(i).GetComponent<MeshRenderer>().material = smallBeard;
                this.transform.GetChild(i).GetComponent<Hair>().type = BeardType.Small;
            }
           
        }


    }
}
