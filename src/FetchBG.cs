/*
 * Two seconds after start, takes the object named BackgroundCamera(Clone), parents it here at 2.7
 * scale, gives its camera the left half of the screen, then clones it for the right half, giving a
 * side-by-side pair.
 */
using UnityEngine;

public class FetchBG : MonoBehaviour {
    float sceneActiveTime;
    bool parented;
    float activationTime = 2.0f;
    // Use this for initialization
    void Start () 
    {
        sceneActiveTime = 0.0f;
    }
    
    // Update is called once per frame
    void Update () 
    {
        sceneActiveTime += Time.deltaTime;
        if (sceneActiveTime > activationTime && parented == false)
        {
            GameObject backgroundCamera = GameObject.Find("BackgroundCamera(Clone)");
            backgroundCamera.transform.parent = transform;
            backgroundCamera.transform.localPosition = Vector3.zero;
            backgroundCamera.transform.localScale = Vector3.one * 2.7f;
            backgroundCamera.camera.rect = new Rect(0.0f,0.0f,0.5f,1.0f);
            // Set before cloning so the whole step runs only once; the clone is parented
            // explicitly and gets its own viewport.
            parented = true;
            var go = (GameObject)Instantiate(backgroundCamera);
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one * 2.7f;
            go.camera.rect = new Rect(0.5f,0.0f,0.5f,1.0f);
        }
    }
}
