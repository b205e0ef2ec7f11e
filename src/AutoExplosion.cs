/*
 * Drives a car model along a scrolling road and, on a short tap, runs a timed sequence that stops
 * it, lifts it and pushes its parts outward, then reverses that sequence on the next tap. Start
 * attaches an Autoteil to each child transform of the model and passes it this component, whose
 * center point and spread size each part reads once to fix its exploded position. The phase string
 * moves through fahren, boden, luft, explodierend and explosion, and AutoteilGUI reads it to
 * decide when labels appear. Update starts a transition only while phasenwechselBereit is set,
 * which each coroutine clears at its start and restores at its end. Sounds for startup, explosion
 * and reassembly go to a CarScene instance.
 */
using UnityEngine;
using System.Collections;

public class AutoExplosion : MonoBehaviour {
	
	public GameObject modell;
	public GameObject schwerpunktObjekt;
	public Transform[] alleTeile;
	public bool autoZusammen {get;set;}
	public Vector3 schwerpunkt {get;set;}
	public float explosionsgroesse {get;set;}
	float startposition;
	float anhebenPosition;
	float anhebenHoehe;
	
	public Transform[] alleRaeder;
	public Transform[] vorderRaeder;
	
	public GUIStyle stilBeschreibungstafel;
	public GUIStyle stilTiteltafel;
	
	public GameObject strasse;
	public Texture strasseNormal;
	public Texture2D strasseSpeed;

	public Texture weiss;
	public Texture weissOffen;
	
	bool fahrend = true;
	float kurveFahren = 0;

	public int rot;
	
	public string phase {get;set;}
	
	/// <summary>
	/// Cleared when a transition starts and set again only at the end of a coroutine, so taps
	/// during the 1.5 s sequence are ignored.
	/// </summary>
	bool phasenwechselBereit = true;
	
	
	Vector3 startpositionLokal;
	float kurveFahrenCounter;

	float pressedTime;

	public CarScene sound;
	Vector3 klickpunkt;
	
	/// <summary>
	/// Returns the scene to driving at once: stopping coroutines first keeps a half-run transition
	/// from later changing phase or height, and the parts snap home instead of easing.
	/// </summary>
	public void Aufbereiten()
	{
		StopAllCoroutines();
		AutoZusammensetzen(true);
		anhebenPosition = startposition;
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, anhebenPosition, gameObject.transform.position.z);
		fahrend = true;
		strasse.renderer.material.mainTexture = strasseSpeed;
		phase = "fahren";
		phasenwechselBereit = true;
		sound.SceneStartUp();
	}
	
	void Start () {
		phase = "fahren";
		autoZusammen = true;
		explosionsgroesse = 0.8f;
		anhebenHoehe = 10;
		
		strasse.renderer.material.mainTexture = strasseSpeed;
		
		startpositionLokal = gameObject.transform.localPosition;
		// GetComponentsInChildren includes the model's own transform, so it counts in the average
		// below but is skipped when attaching Autoteil.
		alleTeile = modell.GetComponentsInChildren<Transform>();
		startposition = gameObject.transform.position.y;
		anhebenPosition = startposition;

		if(!schwerpunktObjekt)
		{
			Vector3 teilpos = Vector3.zero;
			foreach(Transform t  in alleTeile)
			{
				teilpos+=t.localPosition;
			}
			schwerpunkt = teilpos/alleTeile.Length;
		}
		else
		{
			schwerpunkt = schwerpunktObjekt.transform.localPosition;
		}
		// Must run after schwerpunkt and explosionsgroesse are set, because
		// Autoteil.Initialization reads both.
		foreach(Transform t  in alleTeile)
		{
			if(t != modell.transform)
			{
				t.gameObject.AddComponent<Autoteil>();
				t.GetComponent<Autoteil>().Initialization(this);
				if(t.GetComponent<AutoteilGUI>())
				{
					t.GetComponent<AutoteilGUI>().Initialization(this);
				}
			}
		}
	}
	
	
	void Update () {


		// The release check comes before the reset below, so pressedTime still holds the hold
		// length; holds of 0.2 s or more, or touches at or below Screen.height/7 from the bottom
		// (100 px on a 700 px screen), start nothing.
		if(Input.GetMouseButtonUp(0) && pressedTime<0.2f && (Screen.height - klickpunkt.y)<(Screen.height- Screen.height/7) && phasenwechselBereit)
		{
			phasenwechselBereit=false;
			if(phase == "fahren")
			{
				StartCoroutine(VonFahrenZuExplosion());
				sound.Explode ();
			}
			if(phase == "explosion")
			{
				StartCoroutine(VonExplosionZuFahren());
				sound.Implode();
			}
		}
		
		if(Input.GetMouseButton(0))
		{
			pressedTime+=Time.deltaTime;
			if(Input.touchCount>0)
			{
				klickpunkt = Input.GetTouch(0).position;
			}
			else
			{
			klickpunkt = Input.mousePosition;
			}
		}
		else
		{
			pressedTime = 0;
		}
		
		
		
		
		
		
		if(fahrend)
		{
		
			// The offset step is per frame, not scaled by time.
			strasse.renderer.material.mainTextureOffset  = strasse.renderer.material.mainTextureOffset+ new Vector2(-0.15f,0);
			
			foreach(Transform t in alleRaeder)
			{
				t.Rotate(new Vector3(rot*Time.deltaTime,0,0),Space.Self);
			}
			kurveFahrenCounter+=Time.deltaTime;
			// Moves 40 units per second along local x, then pins local y and z to their start
			// values; yaw swings 270 ± 3 degrees with the cosine and the front wheels steer twice
			// that.
			transform.Translate(Time.deltaTime*40,0,0);
			transform.localPosition = new Vector3(transform.localPosition.x,startpositionLokal.y,startpositionLokal.z);
			kurveFahren = Mathf.Cos(kurveFahrenCounter)*3f;
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,270+kurveFahren,transform.localEulerAngles.z);
			foreach(Transform t in vorderRaeder)
			{
				t.localEulerAngles = new Vector3(t.localEulerAngles.x,kurveFahren*2,t.localEulerAngles.z);
			}
			
		}
		
		// Runs every frame, so changing anhebenPosition lifts or drops the car smoothly, closing
		// 10*deltaTime of the gap each frame.
		transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x,anhebenPosition,transform.position.z), 10*Time.deltaTime);
		
	}
	
	
	void AutoAuseinandernehmen()
	{
		foreach(Transform t  in alleTeile)
		{
			if(t.gameObject.GetComponent<Autoteil>())
			{
				t.gameObject.GetComponent<Autoteil>().Abbauen();
			}
		}
		autoZusammen=false;
	}
	void AutoZusammensetzen(bool sofort)
	{
		foreach(Transform t  in alleTeile)
		{
			if(t.gameObject.GetComponent<Autoteil>())
			{
				t.gameObject.GetComponent<Autoteil>().Anbauen(sofort);
			}
		}
		autoZusammen=true;
	}
	
	/// <summary>
	/// Each step waits 0.5 s: stop, lift by anhebenHoehe, spread the parts, then reopen input.
	/// </summary>
	IEnumerator VonFahrenZuExplosion()
	{
		phase="boden";
		
		fahrend=false;
		strasse.renderer.material.mainTexture = strasseNormal;
		
		yield return new WaitForSeconds(0.5f);
		anhebenPosition = startposition+anhebenHoehe;
		phase="luft";
		yield return new  WaitForSeconds(0.5f);
		AutoAuseinandernehmen();
		phase="explodierend";
		yield return new  WaitForSeconds(0.5f);
		phase="explosion";
		phasenwechselBereit = true;
	}
	
	/// <summary>
	/// Mirror of the explode sequence: parts ease back first, then the car lowers, then driving
	/// resumes.
	/// </summary>
	IEnumerator VonExplosionZuFahren()
	{
		phase="explodierend";
		
		AutoZusammensetzen(false);
		yield return new  WaitForSeconds(0.5f);
		phase="luft";
		anhebenPosition = startposition;
		
		yield return new WaitForSeconds(0.5f);
		phase="boden";
		yield return new WaitForSeconds(0.5f);
		fahrend  = true;
		strasse.renderer.material.mainTexture = strasseSpeed;
		phase="fahren";
		phasenwechselBereit = true;
		

	}

}
