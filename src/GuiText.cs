/*
 * Text element: picks the title or body style from GuiManager, sets size 14 and maps its alignment
 * choice to a TextAnchor that GuiManager applies before drawing.
 */
using UnityEngine;
/*stilbuendigkeit*/
public class GuiText : GuiAnzeige {

    public enum buendigkeiten {
        links,
        mitte,
        rechts
    };
    public buendigkeiten ausrichtung;
    public TextAnchor buendig { get; set; }
    public string inhaltText;
    public bool titel;
   
	protected override void ChildInstanzieren() {
        text = inhaltText;
        if (titel) {
            stil = guimanager.stilTitel;
            schriftgroesse = 14;
        } else {
            stil = guimanager.stilLauftext;
            schriftgroesse = 14;
        }
	}

    /// <summary>
    /// Each alignment maps to the vertically centered anchor of its side.
    /// </summary>
    protected override void EnumsUmwandelnChild() {
        if (ausrichtung == buendigkeiten.links) {
            buendig = TextAnchor.MiddleLeft;
        } if (ausrichtung == buendigkeiten.mitte) {
            buendig = TextAnchor.MiddleCenter;
        } if (ausrichtung == buendigkeiten.rechts) {
            buendig = TextAnchor.MiddleRight;
        }
    }
}
