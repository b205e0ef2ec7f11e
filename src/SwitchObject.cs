/*
 * Keeps one chosen object of the list active, hiding the previous one before enabling the
 * requested index.
 */
using UnityEngine;

public class SwitchObject : MonoBehaviour {
    public GameObject[] allObjects;
    public int currentActive;

	// Use this for initialization
	void Start () {
        ShowDifferent(currentActive);
	}
    public void ShowDifferent(int _new) {
        allObjects[currentActive].SetActive(false);
        currentActive = _new;
        allObjects[_new].SetActive(true);
    }
}
