/*
 * Image element whose height follows the image's aspect ratio at the current width, recomputed
 * every frame in Loop.
 */
using UnityEngine;

public class GuiBild : GuiAnzeige {
	
	public Texture inhaltBild;

    //Wiedergabe festlegen
    protected override void ChildInstanzieren()
    {
        stil = guimanager.stilLauftext;
        bild = inhaltBild;
        hoehe = inhaltBild.height;
    }

    protected override void Loop()
    {
        hoehe = (float)inhaltBild.height / (float)inhaltBild.width * breite;
    }
}
