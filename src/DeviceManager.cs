/*
 * Switches screen orientation between portrait and landscape; it forces portrait at start, and
 * GuiManager calls it during scene changes.
 */
using UnityEngine;

public class DeviceManager : MonoBehaviour {
    public enum orientations {
        Portrait,
        Landscape
    }


	// Use this for initialization
	public void Start () {
		ChangeOrientation(orientations.Portrait);	
	}

    public void ChangeOrientation(orientations targetOrientation)
    {   
        switch (targetOrientation)
        {           
            case orientations.Landscape:
                Screen.orientation = ScreenOrientation.Landscape;
                break;
            case orientations.Portrait:
                Screen.orientation = ScreenOrientation.Portrait;
                break;
            // Any value outside the two enum members falls back to portrait.
            default:
                Screen.orientation = ScreenOrientation.Portrait;
                break;
        }
    
    
    }

}
