/*
 * Finds the GuiManager in Start; its Update and OnGUI are empty, so it draws nothing.
 */
using UnityEngine;

public class GuiLoadingScreen : MonoBehaviour {

    public Texture balken;

    private float posX;
    private float um;


    private GuiManager guimanager; //Manager erstellen

	void Start () 
    {
        guimanager = GameObject.Find("GuiManager").GetComponent<GuiManager>();
	}
	
	void Update () {
		
	}

    void OnGUI()
    {
    }

}
