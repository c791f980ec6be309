using UnityEngine;

/// <summary>
/// Marker added by PoolManager so returned objects find their stack and holder.
/// </summary>
[System.Serializable]
public class PooledObject : MonoBehaviour {
    // The parent GameObject of this pooled object. Set by PoolManager when the object is instantiated.
    public GameObject poolParent;
    // ID of its prefab instance in poolDictionary. Set by PoolManager automatically.
    public int poolKey;
}
