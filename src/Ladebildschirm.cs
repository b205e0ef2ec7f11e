/*
 * Persistent loading-screen model that scales to its original size while GuiManager's layer is
 * LoadingScreen and shrinks to zero otherwise, tinted black while the grid is visible.
 */
using UnityEngine;

public class Ladebildschirm : MonoBehaviour { //steuert die Animation des Ladebildschirms
    GuiManager guimanager;
    public GameObject modell;
    Vector3 startgroesse;
    Vector3 zielgroesse;

    void Start() {
        animation["warten"].speed = 2;
        guimanager = GameObject.Find("GuiManager").GetComponent<GuiManager>();
        startgroesse = transform.localScale;

        // A duplicate arriving with a loaded scene destroys itself so one persistent instance
        // stays.
        if (FindObjectsOfType<Ladebildschirm>().Length > 1) {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(this);
    }

    void Update() {
        if (guimanager.guiLayer == "LoadingScreen") {
            zielgroesse = startgroesse;
        } else {
            zielgroesse = Vector3.zero;
        }

        if (guimanager.gitter.optischEingeblendet) {
            modell.renderer.material.color = Color.black;
        } else {
            modell.renderer.material.color = Color.white;
        }

        // Lerp with factor 15 * deltaTime eases toward the target; at 60 fps each frame closes a
        // quarter of the gap.
        transform.localScale = Vector3.Lerp(transform.localScale, zielgroesse, 15 * Time.deltaTime);
    }
}
