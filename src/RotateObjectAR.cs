/*
 * Turns the target object, or this one if none is set, around its local up axis while the first
 * touch moves horizontally.
 */
using UnityEngine;

public class RotateObjectAR : MonoBehaviour
{
    float pressedTime;
    public Vector3 lastPosition;
    
    private float rotationSpeed = -.2f;
    public Transform obj;
	public GuiManager manager;

    // Use this for initialization
    void Start()
    {
        manager = GameObject.Find("GuiManager").GetComponent<GuiManager>();
        if (obj == null)
        {
            obj = transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
            // At -0.2 degrees per pixel, a 50 px drag to the right turns it by -10 degrees.
            obj.Rotate(Vector3.up, rotationSpeed * Input.GetTouch(0).deltaPosition.x);  
            }
            
        }
    }
}
