/*
 * Cycles through shoe objects one at a time, wrapping at both ends, and triggers an audio change
 * on every switch.
 */
using UnityEngine;

public class AllShoes : MonoBehaviour {

    public GameObject [] allShoeObjects;
    public int currentShoe;
    public ArticlesSound sound;

    public void SwitchShoe(int _direction) {
		
		allShoeObjects [currentShoe].SetActive (false);
        int targetShoe = (currentShoe + _direction);



        // With 3 shoes, index 3 wraps to 0 and -1 wraps to 2.
        if (targetShoe > allShoeObjects.Length - 1) {
            targetShoe = 0;
        }
        else if (targetShoe < 0) {
            targetShoe = allShoeObjects.Length - 1;
        }    
        sound.Change();
        currentShoe = targetShoe;
        allShoeObjects [targetShoe].SetActive (true);
    }
}
