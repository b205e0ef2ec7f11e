/*
 * Eases one car part every frame toward either its assembled local position or a point pushed
 * outward from the car's center, switched by Anbauen and Abbauen.
 */
using UnityEngine;

public class Autoteil : MonoBehaviour {

	Vector3 startposition;
	Vector3 abgebautPosition;
	Vector3 zielposition;

	public void Initialization(AutoExplosion auto)
	{
		startposition = gameObject.transform.localPosition;
		zielposition = startposition;
		// Example: start (1,0,0), center zero, size 0.8 gives (1.8,0,0).
		abgebautPosition = startposition+(Vector3.Normalize(startposition-auto.schwerpunkt)*auto.explosionsgroesse);
	}
	
	void Update () {
		
		transform.localPosition = Vector3.Lerp(transform.localPosition, zielposition, 10*Time.deltaTime);
	}
	public void Anbauen(bool sofort)
	{

		zielposition = startposition;
		if(sofort)
		{
			transform.localPosition = zielposition;
		}

	}
	public void Abbauen()
	{

		zielposition = abgebautPosition;
	
	}
}
