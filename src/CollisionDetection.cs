/*
 * Forwards every trigger entry on this collider to the Tools component on its parent, or on its
 * grandparent when the parent has none.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour {
    private void OnTriggerEnter(Collider other)
    {
        if (transform.parent)
        {
            Transform tools = null;
            if (transform.parent.GetComponent<Tools>())
            {
                tools = transform.parent;
            }
            else
            {
                tools = transform.parent.parent;
            }
            tools.GetComponent<Tools>().CollideObject(other);
        }
    }
}
