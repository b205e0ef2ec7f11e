/*
 * Draws an unfolding label for one part while the car is apart, the phase is explosion and the GUI
 * layer is AR_Szene. aufklappen eases toward aufzuklappen (1 open, 0 closed) and scales the label
 * heights, a vertical bar and a small marker. The label opens, playing the car's audio once, only
 * when the part is within 60 units of the main camera and its box fits on screen.
 */
using UnityEngine;

public class AutoteilGUI : MonoBehaviour {
	
	public string bezeichung, beschreibung;
	
	AutoExplosion auto;
	
	float aufzuklappen;
	bool aufgeklappt;
	
	float anzeigeDistanz = 60;
	/// <summary>
	/// Starts at 1 while the target is 0, so a new label first folds closed.
	/// </summary>
	float aufklappen = 1;
	
	GuiManager guimanager;
	void Start()
	{
		guimanager = GameObject.Find("GuiManager").GetComponent<GuiManager>();
	}
	public void Initialization(AutoExplosion auto)
	{
		this.auto=auto;
	}
	
	void Update()
	{
		aufklappen = Mathf.Lerp(aufklappen, aufzuklappen, Time.deltaTime*20);
	}
	
	void OnGUI () {
		
			if(auto==null)
			{
				return;
			}
		
			if(auto.phase == "explosion" && !auto.autoZusammen && guimanager.guiLayer=="AR_Szene")
			{
			
		
			GUIStyle stilBeschreibungstafel = auto.stilBeschreibungstafel;
			Vector3 point = Camera.main.WorldToScreenPoint(transform.position);
			float abstand = 50;
			float breite = 300;
			float buttonBreite = 10;
			float bez  = 75;
			float besch = 250;
			
			if(bezeichung.Length==0)
			{
				bez = 0;
			}
			if(beschreibung.Length==0)
			{
				besch = 0;
			}
			float hoehe = besch + bez;


				
			
			float xPos = point.x;
			float yPos =point.y;
			
			float beschriftungsBulkXPos = xPos - breite/2;
			// GUI y runs from the top, so this puts the box's bottom 50 px above the part; with
			// both texts it is 325 px tall.
			float beschriftungsBulkYPos = Screen.height - yPos - hoehe - abstand;
			float beschriftungsBulkYPosB = beschriftungsBulkYPos + bez;
			string s_beschriftung = "";
			string b_beschriftung = "";
			
			float kameraDistanz = Vector3.Distance(transform.position, Camera.main.transform.position);
			if(kameraDistanz<anzeigeDistanz && AufScreen(beschriftungsBulkXPos, beschriftungsBulkYPos,hoehe, breite))
			{
			
				if(!aufgeklappt)
				{
					aufgeklappt = true;
					aufzuklappen = 1;
					auto.audio.Play();
				}
					s_beschriftung = bezeichung;
					b_beschriftung = beschreibung;
			}
			else
			{
				if(aufgeklappt)
				{
					aufgeklappt =false;
					aufzuklappen = 0;
				}
				// The marker is 30*|1-aufklappen| wide, growing as the label folds away.
				GUI.DrawTexture(new Rect(point.x-15*Mathf.Abs(1-aufklappen), Screen.height-point.y-15*Mathf.Abs(1-aufklappen),30*Mathf.Abs(1-aufklappen), 30*Mathf.Abs(1-aufklappen)),auto.weiss) ;
				
			}
			
			GUI.DrawTexture(new Rect(xPos-buttonBreite/2, Screen.height-point.y-20-aufklappen*100, buttonBreite, aufklappen*100),auto.weissOffen) ;
			stilBeschreibungstafel = auto.stilTiteltafel;
			// fontSize is set on the styles held by AutoExplosion, so it is shared by every label.
			stilBeschreibungstafel.fontSize = 35;
			GUI.Label (new Rect (beschriftungsBulkXPos, beschriftungsBulkYPos, breite, bez*aufklappen), s_beschriftung, stilBeschreibungstafel);
			stilBeschreibungstafel = auto.stilBeschreibungstafel;
			stilBeschreibungstafel.fontSize = 25;
			GUI.Label (new Rect (beschriftungsBulkXPos, beschriftungsBulkYPosB, breite, besch*aufklappen), b_beschriftung, stilBeschreibungstafel);
		} 
	}
	/// <summary>
	/// True when the box lies fully inside the screen: x from 0 to width minus breite, y from 0 to
	/// height minus gesamteHoehe.
	/// </summary>
	bool AufScreen (float xPos, float yPosTitel, float gesamteHoehe, float breite)
	{

		if (xPos > Screen.width - breite) {
				return false;
		}
		if (xPos < 0) {
				return false;
		}
		if (yPosTitel < 0) {
				return false;
		}
		if (yPosTitel > Screen.height - gesamteHoehe) {
				return false;
		}

		return true;
	}
}
