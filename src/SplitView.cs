/*
 * Component with empty Start and Update; attaching it has no effect.
 */
using UnityEngine;

public class SplitView : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

}
