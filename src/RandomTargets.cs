/*
 * Walks a NavMeshAgent between randomly picked target transforms, pausing a random time within
 * chooseSpeed before each new pick, and feeds the agent's speed to the graphics animator.
 */
using UnityEngine;
using System.Collections;

public class RandomTargets : MonoBehaviour {
	public bool choosen = true;
	public Transform[] allTargets;
	public int lastTarget;
	public GameObject graphics;
	Animator localAnimator;
	NavMeshAgent agent;
	public Vector2 chooseSpeed;
	// Use this for initialization
	void Start () {
		localAnimator = graphics.GetComponent<Animator>();
		agent = GetComponent<NavMeshAgent>();
		agent.destination = allTargets [Random.Range (0, allTargets.Length)].position;
	}
	
	// Update is called once per frame
	void Update () {
		if (localAnimator != null) {
			localAnimator.SetFloat("velocity",agent.velocity.magnitude);
		}
		// choosen blocks new searches while one is pending; it starts true, so searching begins
		// only once something clears it.
		if (agent.velocity.magnitude < 0.5f && choosen == false) {
			StartCoroutine (SearchNewSpot());
		}
	}
	Vector3 GetNewTarget(){
		int _nextSpot = Random.Range (0, allTargets.Length);
		do {
			_nextSpot = Random.Range (0, allTargets.Length);
		} while(lastTarget == _nextSpot && allTargets.Length > 1);
		lastTarget = _nextSpot;
		return allTargets [_nextSpot].position;
	}
	IEnumerator SearchNewSpot(){
		choosen = true;
		yield return new WaitForSeconds(Random.Range(chooseSpeed.x,chooseSpeed.y));
		agent.destination = GetNewTarget ();
		choosen = false;
	}
}
