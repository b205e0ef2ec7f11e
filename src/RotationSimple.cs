/*
 * Spins the object every frame by 0.7 degrees about a randomly drawn axis.
 */
using UnityEngine;

public class RotationSimple : MonoBehaviour {

	void Update () {
        transform.Rotate(new Vector3(Random.Range(0, Time.deltaTime), Random.Range(0, Time.time), Random.Range(0, Time.time)), 0.7f);
	}

}
