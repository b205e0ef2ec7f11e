/*
 * Flips linkedObject's renderer on a short tap: Update adds up how long the button is held and
 * keeps the last touch or mouse point.
 */
using UnityEngine;

public class HideableObject : MonoBehaviour {
    public GameObject linkedObject;
    public bool state = true;
    private float pressedTime = 0;
    private Vector3 klickpunkt = new Vector3();
	void Update () {
        //Ausblenden
        if (Input.GetMouseButtonUp(0) && pressedTime < 0.2f && Screen.height - klickpunkt.y < Screen.height - Screen.height / 7)
        {
            // Reached on a release held under 0.2 seconds whose last point lies above the bottom
            // seventh of the screen, e.g. y above 137 on a 960-pixel-high screen.
            state = !state;
            linkedObject.renderer.enabled = state;
        }

        if (Input.GetMouseButton(0))
        {
            pressedTime = pressedTime + Time.deltaTime;
            if (Input.touchCount > 0) {
                klickpunkt = Input.GetTouch(0).position;
            }
            else {
                klickpunkt = Input.mousePosition;
            }
        }
        else
        {
            pressedTime = 0;
        }
	}
}
