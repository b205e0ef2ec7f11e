/*
 * A screen cover shared across levels: the first grid survives level loads, and a later duplicate
 * destroys its own object in Start. Each fade stops the running one, clears both flags and moves
 * every child tile's scale toward the target once per frame, setting the flags when all have
 * arrived.
 */
using System.Collections;
using UnityEngine;

public class Gitter : MonoBehaviour { //Gitter aus Kacheln (die Kinder), deckt den Bildschirm beim Szenenwechsel ab und blendet im Menu ein
    public float dauer = 0.5f;
    public bool gitteranimationFertig = true;
    public bool optischEingeblendet { get; set; }

    void Start() {
        if (FindObjectsOfType<Gitter>().Length > 1) {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(this);
    }

    public void SzeneWechseln(bool einblenden) {
        EinAusblenden(einblenden);
    }

    public void EinAusblenden(bool einblenden) {
        StopAllCoroutines();
        gitteranimationFertig = false;
        optischEingeblendet = false;
        StartCoroutine(Animation(einblenden ? 1 : 0));
    }

    IEnumerator Animation(float zielgroesse) {
        bool fertig = false;
        while (!fertig) {
            yield return 0;
            fertig = true;
            foreach (Transform kachel in transform) {
                // The step is Time.deltaTime / dauer: with 1/30 s frames and 0.5 s that is 1/15,
                // so a full fade takes about 15 frames.
                kachel.localScale = Vector3.one * Mathf.MoveTowards(kachel.localScale.x, zielgroesse, Time.deltaTime / dauer);
                fertig = fertig && kachel.localScale.x == zielgroesse;
            }
        }
        optischEingeblendet = zielgroesse == 1;
        gitteranimationFertig = true;
    }
}
