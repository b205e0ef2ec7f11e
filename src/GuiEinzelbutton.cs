/*
 * Standalone button drawn in OnGUI while GuiManager's guiLayer matches this object's name. Its
 * Repaint call reads a fresh touch or mouse press and converts it to GUI coordinates. It then draws
 * the button once, or once per screen half for a doubled layout, and tests the press against each
 * drawn rectangle. Sizes scale with screen height against a 600-pixel reference, and subclasses
 * can stop drawing through Anzeigebedingungen.
 */
using UnityEngine;

public class GuiEinzelbutton : MonoBehaviour {

    /// <summary>
    /// Edge anchors; unset axes stay centred, rechts overrides links and unten overrides oben.
    /// </summary>
    public bool links;
    public bool rechts;
    public bool oben;
    public bool unten;
    public string szeneWechseln;
    public string layerWechseln;
    public string text;
    public Texture2D bild;
    public float buttonBreite;

    private GUIStyle stil;

    protected GuiManager guimanager; //Manager erstellen
    public bool klickbar = true;

    private Rect feld;
    private GuiSpeziellesLayout speziellesLayout;
    public bool stilWarnung;
    /// <summary>
    /// Number of drawing passes; 2 when the layout asks for doubled rendering.
    /// </summary>
    private int durchgaenge = 1;

	void Start () {
        guimanager = GameObject.Find("GuiManager").GetComponent<GuiManager>();
        stil = guimanager.stilButtonWeiss;
        if (stilWarnung)
        {
            stil = guimanager.stilWarnung;
        }
        if (gameObject.GetComponent<GuiSpeziellesLayout>())
        {
            speziellesLayout = gameObject.GetComponent<GuiSpeziellesLayout>();
        }
	}

    void WerdeGedrueckt()
    {
        guimanager.ButtonGedrueckt();

        if (szeneWechseln.Length > 0)
        {
            guimanager.WechsleSzene(szeneWechseln, layerWechseln);
        }
        else if (layerWechseln.Length > 0)
        {
            guimanager.WechsleGuiLayer(layerWechseln);
        }
    }

    void OnGUI()
    {
        #region Klickkontrolle
        // Stays zero unless a press begins in this frame's Repaint call, and a zero point counts as
        // no click, so neither the frame's other events nor holding the button repeat the press.
        Vector2 klickpunkt = Vector2.zero;

        if (Input.GetMouseButton(0) && Event.current.type == EventType.Repaint)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    // GUI coordinates grow downward, so y is flipped: a touch at y 100 on a
                    // 600-pixel-high screen becomes 500.
                    klickpunkt = new Vector2(touch.position.x, Screen.height - touch.position.y);
                    if (klickpunkt.x < 0)
                    {
                        klickpunkt = klickpunkt + new Vector2(Screen.width, 0);
                    }
                    if (klickpunkt.y < 0)
                    {
                        klickpunkt = klickpunkt + new Vector2(0, Screen.height);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    klickpunkt = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
                    if (klickpunkt.x < 0)
                    {
                        klickpunkt = klickpunkt + new Vector2(Screen.width, 0);
                    }
                    if (klickpunkt.y < 0)
                    {
                        klickpunkt = klickpunkt + new Vector2(0, Screen.height);
                    }
                }
            }
        }
        #endregion

        durchgaenge = 1;
        // feld is the area of one pass; with doubled rendering it is half the screen width.
        feld = new Rect(0, 0, Screen.width, Screen.height);
        if (speziellesLayout && speziellesLayout.VR_doppeltRendern)
        {
            durchgaenge = 2;
            feld = new Rect(0, 0, Screen.width / 2, Screen.height);
        }

        // Checked before any drawing, so false hides the button in every pass.
        if (!Anzeigebedingungen())
        {
            return;
        }
        for (int i = 0; i < durchgaenge; i++)
        {
            //Anzeigen bedingungen an und für sich......
            if (guimanager.guiLayer == gameObject.name)
            {

                //----------Berechnungen--------

                float faktor = Screen.height / 600.0f;

                // Sizes scale with Screen.height over 600, e.g. on a 1200-pixel-high screen a
                // buttonBreite of 100 draws 200 wide and the default height 50 becomes 100.
                float breite = buttonBreite * faktor;

                float hoehe = 50 * faktor;

                if (bild)
                {
                    hoehe = (float)bild.height / (float)bild.width * breite;
                }

                // Centred within feld by default, e.g. with feld 960 wide a 200-wide button starts
                // at x 380.
                float posX = feld.width / 2 - breite / 2;

                float posY = feld.height / 2 - hoehe / 2;

                if (links)
                {
                    posX = 20 * faktor;
                }
                if (rechts)
                {
                    posX = feld.width - 20 * faktor - breite;
                }
                if (oben)
                {
                    posY = 20 * faktor;
                }
                if (unten)
                {
                    posY = feld.height - 20 * faktor - hoehe;
                }

                // Moves the second pass into the right half by one feld width, so the same button
                // appears at the same place in each half.
                posX = posX + feld.width * i;


                //----------Zeichnungen--------

                if (klickbar)
                {
                    if (bild)
                    {
                        GUI.Label(new Rect(posX, posY, breite, hoehe), bild, stil);
                        // A press fires only when it lies strictly inside the rectangle drawn in
                        // this pass, so in split view either copy can be pressed.
                        if (klickpunkt != Vector2.zero && klickpunkt.x > posX && klickpunkt.x < posX + breite && klickpunkt.y > posY && klickpunkt.y < posY + hoehe)
                        {
                            WerdeGedrueckt();
                        }
                    }
                    else
                    {
                        GUI.Label(new Rect(posX, posY, breite, hoehe), text, stil);
                        if (klickpunkt != Vector2.zero && klickpunkt.x > posX && klickpunkt.x < posX + breite && klickpunkt.y > posY && klickpunkt.y < posY + hoehe)
                        {
                            WerdeGedrueckt();
                        }
                    }
                }
                else
                {
                    if (bild)
                    {
                        GUI.Label(new Rect(posX, posY, breite, hoehe), bild, stil);
                    }
                    else
                    {
                        GUI.Label(new Rect(posX, posY, breite, hoehe), text, stil);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Subclasses return false to stop drawing; the base always shows the button.
    /// </summary>
    protected virtual bool Anzeigebedingungen()
    {
        return true;
    }
}
