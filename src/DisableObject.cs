/*
 * Each time the object is enabled, it waits timeToDisable seconds and then hands itself back to
 * the pool.
 */
using System.Collections;
using UnityEngine;

public class DisableObject : MonoBehaviour
{
    public float timeToDisable = 10;
    private void OnEnable()
    {
        StartCoroutine(DisableIt());
    }

    IEnumerator DisableIt()
    {
        yield return new WaitForSeconds(timeToDisable);
        PoolManager.instance.ReturnObjectToPool(gameObject);
    }
}
