/*
 * Full-screen invisible button that responds only while the GUI layer equals this object's name; a
 * tap, or an automatic press after automaticDelay, waits verzoegerung seconds and then switches
 * the GUI layer, loads a scene, or both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuiScreenbutton : MonoBehaviour { //diezenigen mit übermächtigem name
    GuiManager guimanager;
    string meinLayer;
    public string layerWechseln;
    public string szeneWechseln;
    public float verzoegerung;
    public bool automaticPress;
    public float automaticDelay;
    bool schonGedrueckt = false;

    void Start() {
        guimanager = GameObject.Find("GuiManager").GetComponent<GuiManager>();
        meinLayer = gameObject.name;
        if (automaticPress) {
            // Marking it pressed here turns off the tap path, so the button fires once, from the
            // timer.
            schonGedrueckt = true;
            StartCoroutine(AutomaticPressDelayer());
        }
    }

    void OnGUI() {
        if (!schonGedrueckt && meinLayer == guimanager.guiLayer) {
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, guimanager.stilLauftext)) {
                if (!automaticPress) {
                    WerdeGedrueckt();
                    schonGedrueckt = true;
                }
            }
        }
    }

    void WerdeGedrueckt() {
        StartCoroutine(GedruecktVerzoegerung());
    }

    IEnumerator GedruecktVerzoegerung() {
        yield return new WaitForSeconds(verzoegerung);
        // An empty string skips that step; both steps may run.
        if (layerWechseln.Length > 0) {
            guimanager.WechsleGuiLayer(layerWechseln);
            // Switching to LOGO_0 also calls EinAusblenden(true) on the grid.
            if (layerWechseln == "LOGO_0") {
                guimanager.gitter.EinAusblenden(true);
            }
        }
        if (szeneWechseln.Length > 0) {
            Application.LoadLevel(szeneWechseln);
        }
    }

    IEnumerator AutomaticPressDelayer() {
        yield return new WaitForSeconds(automaticDelay);
        WerdeGedrueckt();
    }
}
