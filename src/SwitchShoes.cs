/*
 * Turns a quick tap above the bottom strip into a shoe switch on the AllShoes manager, in this
 * component's direction.
 */
using UnityEngine;
public class SwitchShoes : MonoBehaviour
{
	public int direction;
	public AllShoes manager;
	private float pressedTime;
	private Vector3 klickpunkt;
	// Use this for initialization
	void Start ()
	{
		manager = GameObject.Find ("platformShoes").GetComponent<AllShoes> ();
	}

	void Update ()
	{
		if (Input.GetMouseButton (0)) {
			pressedTime += Time.deltaTime;
			if(Input.touchCount > 0)
			{
				klickpunkt = Input.GetTouch(0).position;
			}
			else klickpunkt = Input.mousePosition;
		}
		else
		{
			if (Input.GetMouseButtonUp (0) && pressedTime < 0.2f)
			{
				// Screen y runs from the bottom, so this needs y above height/7: at 700 pixels,
				// above 100.
				if(Screen.height - klickpunkt.y < Screen.height - Screen.height/7)
					manager.SwitchShoe(direction);
			}
			
			pressedTime = 0;
		}
	}
}
