/*
 * Grows the object from zero scale toward scaleGoal over maxTime seconds.
 */
using UnityEngine;
using System.Collections;

public class scaleUp : MonoBehaviour {
	public float maxTime;
	float currTime;
	public float scaleGoal;
	public float scaleStep;
	public bool zDimension;
	// Use this for initialization
	void Start () {
		transform.localScale = Vector3.zero;
		// Rate per second, e.g. goal 2 over 0.5 seconds gives 4.
		scaleStep = scaleGoal / maxTime;
		StartCoroutine (ScaleUp ());
	}
	
	IEnumerator ScaleUp()
	{
		while(currTime < maxTime)
		{
			currTime += Time.deltaTime;
			transform.localScale += Vector3.one * scaleStep * Time.deltaTime;
			if(zDimension){
				// Holds x and z at the goal so only y grows.
				transform.localScale = new Vector3(scaleGoal, transform.localScale.y, scaleGoal);
			}
			yield return new WaitForEndOfFrame();
		}
	}
}
