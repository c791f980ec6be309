/*
 * Renames each direct child to its index. Where present, that child's first child becomes child1
 * and its first child in turn becomes child2, giving the hierarchy uniform names.
 */
using UnityEngine;

public class RenameObject : MonoBehaviour
{
    public void RenameAllChild()
    {
        for(int i=0;i<this.transform.childCount;i++)
       {
            this.transform.GetChild(i).name = i.ToString();
            if (this.transform.GetChild(i).gameObject.transform.childCount > 0)
            {
                this.transform.GetChild(i).gameObject.transform.GetChild(0).name = "child1";
                if (this.transform.GetChild(i).gameObject.transform.GetChild(0).childCount > 0)
                {
                    this.transform.GetChild(i).gameObject.transform.GetChild(0).transform.GetChild(0).name = "child2";
                }
            }
        }
        
    }
}
