/*
 * Drives the car scene's audio and speed particles: a start-up sound leads into the driving loop,
 * and Explode/Implode swap between driving and a random still ambience with crossfades. Update
 * picks the fast or slow particle system each frame from the AutoExplosion phase.
 */
using UnityEngine;
using System.Collections;

public class CarScene : MonoBehaviour {
	public AudioClip startUp;
	public AudioClip explode;
	public AudioClip implode;
	public AudioClip[] stillAmbientFiles;
	public AudioSource oneShots;
	public AudioSource driving;
	public AudioSource drivingAmbient;
	public AudioSource stillAmbient;
	public ParticleSystem speed;
	public ParticleSystem speedSlow;
	public AutoExplosion auto;
	// Use this for initialization
	void Start () {
		SceneStartUp();
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame, so Play and Stop are reissued each frame; only the "fahren" phase
		// shows the fast particles.
		if(auto.phase == "fahren"){
			speed.Play();
			speedSlow.Stop();
			speedSlow.Clear();
		}else{
			speed.Stop();
			speedSlow.Play();
		}
	}

	public void SceneStartUp(){
		oneShots.clip = startUp;
		oneShots.Play ();
		// The driving loop starts once the start-up clip has finished.
		driving.PlayDelayed(startUp.length);
		drivingAmbient.Play ();
		print ("yyyy");
		// The ambient fade begins at 80% of the start-up clip length.
		StartCoroutine(FadeIn(startUp.length*0.8f,drivingAmbient,0.8f,0.65f));
	}
	public void Explode(){
		// Stops any running fade so it does not act on the same sources as the new ones.
		StopAllCoroutines ();
		oneShots.clip = explode;
		oneShots.PlayDelayed(0.2f);
		StartCoroutine(FadeOut(0,drivingAmbient,0.8f,0));
		driving.Stop ();
		// Random.Range with ints excludes the upper bound, so any clip index in the array can be
		// picked.
		stillAmbient.clip = stillAmbientFiles[Random.Range(0, stillAmbientFiles.Length)];
		stillAmbient.Play ();
		StartCoroutine(FadeIn(0,stillAmbient,1.4f,0.65f));
	}
	public void Implode(){
		StopAllCoroutines ();
		oneShots.clip = implode;
		oneShots.PlayDelayed(0.2f);
		StartCoroutine(FadeOut(0,stillAmbient,0.8f,0));
		driving.Play ();
		StartCoroutine(FadeIn(0,drivingAmbient,1.4f,0.65f));
	}
	IEnumerator FadeIn(float _initialDelay ,AudioSource _source, float _duration, float _targetVolume) {
		yield return new WaitForSeconds(_initialDelay);
		float _distance = Mathf.Abs (_source.volume - _targetVolume);
		while (_source.volume < _targetVolume) {
			// Rate is the initial gap over duration, so the fade takes about _duration seconds: 0
			// to 0.65 over 1.4 s is about 0.46 per second.
			_source.volume += _distance/_duration * Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
	IEnumerator FadeOut(float _initialDelay,AudioSource _source, float _duration, float _targetVolume) {
		yield return new WaitForSeconds(_initialDelay);
		float _distance = Mathf.Abs (_source.volume - _targetVolume);
		while (_source.volume > _targetVolume) {
			_source.volume -= _distance/_duration * Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
}
