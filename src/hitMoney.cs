/*
 * Removes this object 0.1 seconds after any 2D collider enters its trigger area.
 */
using UnityEngine;
using System.Collections;

public class hitMoney : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {

        StartCoroutine(Destroy());
    }

    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject);
    }
}
