/*
 * Crossfades through a short chain of audio sources: the first fades in at start, and each Change
 * call fades the next source in and the previous one out, up to source index 2.
 */
using UnityEngine;
using System.Collections;

public class ArticlesSound : MonoBehaviour {
    public AudioSource[] sources;

    public int count;
	void Start () {
        sources[0].Play();
        StartCoroutine(FadeIn(0, sources[0], 2, 0.65f));
	}
	
    public void Change() {
        count = count + 1;
        // Only the first two Change calls crossfade; later calls just keep incrementing count.
        if (count <= 2) {
            StopAllCoroutines();
            StartCoroutine(FadeIn(0, sources[count], 2, 0.8f));
            StartCoroutine(FadeOut(0, sources[count - 1], 2, 0));
            if (count == 2) {
                // StopAllCoroutines has halted the earlier fade-out of source 0, so it is silenced
                // directly here.
                sources[count - 2].volume = 0;
            }
        }
    }

    IEnumerator FadeIn(float _initialDelay ,AudioSource _source, float _duration, float _targetVolume) {
        yield return new WaitForSeconds(_initialDelay);
		float _distance = Mathf.Abs (_source.volume - _targetVolume);
        while (_source.volume < _targetVolume) {
            // Volume rises at 0.5/_duration per second, so with duration 2 it climbs 0.25 per
            // second whatever the start volume.
            _source.volume += 0.5F/_duration * Time.deltaTime;
			yield return new WaitForEndOfFrame();
        }
    }
	IEnumerator FadeOut(float _initialDelay,AudioSource _source, float _duration, float _targetVolume) {
		yield return new WaitForSeconds(_initialDelay);
		float _distance = Mathf.Abs (_source.volume - _targetVolume);
		while (_source.volume > _targetVolume) {
			_source.volume -= 0.5F/_duration * Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
}
