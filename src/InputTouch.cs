/*
 * For each touch that begins this frame, raycasts from the main camera and shows the hit
 * collider's name in a debug text.
 */
using UnityEngine;

public class InputTouch : MonoBehaviour {
	public TextMesh debugText;
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < Input.touchCount; ++i) {
			if (Input.GetTouch(i).phase == TouchPhase.Began) {
				Ray _ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
				RaycastHit _hit;
				if(Physics.Raycast(_ray,out _hit)){
					print (_hit.collider.name);
					debugText.text = _hit.collider.name;
				}
			}
		}
	}
}
