/*
 * Destroys its own game object from a coroutine started in Start, after a zero-second wait.
 */
using UnityEngine;
using System.Collections;

public class destroyAFter : MonoBehaviour {
    void Start()
    {
        StartCoroutine(kill());
    }
    IEnumerator kill()
    {
        yield return new WaitForSeconds(0.0f);
        Destroy(gameObject);
    }
}
