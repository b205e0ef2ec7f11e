/*
 * Per-layer layout settings that GuiManager reads for the active layer: scale factor, placement,
 * run direction and doubled VR rendering.
 */
using UnityEngine;

public class GuiSpeziellesLayout : MonoBehaviour { //vermeidet Controlschlag: Verkleinern,vergrößern, Skalieren, Position, Laufrichtung
    public bool VR_doppeltRendern;
    public enum skalierungen {
        normal,
        verkleinert,
        vergroessert
    };
    public enum positionierungen {
        mitte_mitte,
        links_mitte,
        rechts_mitte,
        mitte_oben,
        links_oben,
        rechts_oben,
        mitte_unten,
        links_unten,
        rechts_unten
    };
    public enum laufrichtungen {
        vertikal,
        horizontal
    };
    public skalierungen skalierung;
    public positionierungen positionierung;
    public laufrichtungen laufrichtung;
    public float groesseVeraendern { get; set; }
    public float abstandWennPositionAmRand { get; set; }

    /// <summary>
    /// Values are derived in Start: normal gives 1, verkleinert 0.6, vergroessert 1.5, and the edge
    /// margin is 30 before GuiManager scales it by um; until Start runs, both read 0.
    /// </summary>
    void Start() {
        abstandWennPositionAmRand = 30;
        if (skalierung == skalierungen.normal) {
            groesseVeraendern = 1;
        }
        if (skalierung == skalierungen.verkleinert) {
            groesseVeraendern = 0.6f;
        }
        if (skalierung == skalierungen.vergroessert) {
            groesseVeraendern = 1.5f;
        }
    }
}
