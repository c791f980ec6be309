/*
 * Reuses inactive prefab instances, keyed by the prefab's instance ID. Each prefab gets a stack
 * and a holder object named after it under this manager. GetObjectFromPool pops an instance,
 * unparents and activates it; ReturnObjectToPool deactivates it and pushes it back, using the key
 * and holder that PooledObject records.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : MonoBehaviour{
    
    public static PoolManager instance;
    
    Dictionary<int, Stack<GameObject>> poolDictionary = new Dictionary<int, Stack<GameObject>>();
    
    void Awake(){
        instance  = this;
    }
    
    // Get an instance of desired prefab.
    public GameObject GetObjectFromPool (GameObject prefab, int initialPoolAmount = 5){
        GameObject spawnableObj;
        int key = prefab.GetInstanceID ();
        if (!poolDictionary.ContainsKey (key)) {
            // The first request fills the pool with initialPoolAmount instances; with 0, the
            // branch below still creates one.
            poolDictionary.Add (key, new Stack<GameObject> ());
            GameObject p = new GameObject (prefab.name + "Pool");
            p.transform.SetParent (this.transform);
            for (int i = 0; i < initialPoolAmount; i++) {
                InstantiatePoolObject (prefab, key, p);
            }
        }
        if (poolDictionary [key].Count > 0){
            spawnableObj = poolDictionary [key].Pop ();
        } else {
            InstantiatePoolObject (prefab, key);
            spawnableObj = poolDictionary [key].Pop ();
        }
        spawnableObj.transform.SetParent (null);
        spawnableObj.SetActive (true);
        return spawnableObj;
    }
    
    // Return instance of prefab to pool.
    public void ReturnObjectToPool (GameObject toReturn){
        PooledObject po = toReturn.GetComponent<PooledObject> ();
        if (po && poolDictionary.ContainsKey (po.poolKey)) {
            // Objects without PooledObject or with an unknown key are destroyed instead;
            // worldPositionStays false keeps their local transform under the holder.
            toReturn.transform.SetParent (po.poolParent.transform, false);
            toReturn.SetActive (false);
            poolDictionary [po.poolKey].Push (toReturn);
        } else {
            Destroy (toReturn);
        }
    }
    
    // Instantiate an instance.
    protected void InstantiatePoolObject (GameObject prefab, int poolKey, GameObject parent = null){
        if (!parent) {
            // With no parent given, the holder is found by the name prefab name plus "Pool".
            parent = transform.Find (prefab.name + "Pool").gameObject;
        }
        GameObject obj = Instantiate (prefab, parent.transform);
        PooledObject po = obj.AddComponent<PooledObject> ();
        po.poolParent  = parent;
        po.poolKey     = poolKey;
        obj.SetActive (false);
        poolDictionary [poolKey].Push (obj);
    }
}
