/*
 * Holds three scene object references; Awake does nothing.
 */
using UnityEngine;

public class ARManager : MonoBehaviour {
    public GameObject haus;
    public GameObject auto;
    public GameObject schuh;

    
    public void Awake() {
    }
    
}
