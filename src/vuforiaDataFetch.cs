/*
 * Freezes game time, copies the bundled tracking files into persistent storage, then turns obj
 * gray and lets time run again.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class vuforiaDataFetch : MonoBehaviour {
	public GameObject obj;
	private bool loaded; 
	// Use this for initialization
	void Start () {
		Time.timeScale = 0;
		StartCoroutine(Load());
	}
	
	IEnumerator Load(){
		string noahXML = Application.streamingAssetsPath + "/QCAR/HOLO_gold.xml";
		string noahDATA = Application.streamingAssetsPath + "/QCAR/HOLO_gold.dat";
		WWW wwwXML = new WWW (noahXML);
		WWW wwwDATA = new WWW (noahDATA);
		// Both requests run together; the writes below wait for both.
		yield return wwwXML;
		yield return wwwDATA;
		Directory.CreateDirectory(Application.persistentDataPath + "/QCAR");
		File.WriteAllBytes(Application.persistentDataPath + "/QCAR/HOLO_gold.dat", wwwDATA.bytes);
		File.WriteAllText(Application.persistentDataPath + "/QCAR/HOLO_gold.xml", wwwXML.text);
		Debug.Log(wwwXML.text);
		obj.renderer.sharedMaterial.color = Color.gray;
		Time.timeScale = 1;
	}
}
