/*
 * Keeps one GUI controller alive across scene loads: it picks the active GUI layer by child object
 * name, collects that layer's GuiAnzeige components, and each OnGUI pass lays them out along one
 * axis, places the block per the layer's GuiSpeziellesLayout, applies drag scrolling when the
 * block is too long, draws the elements and dispatches clicks to buttons. Scene changes run as
 * coroutines that order the loading layer, the Gitter animation, the async level load and
 * orientation changes. SetzeGuiLayer is the one place that resets scroll state and restarts the
 * staggered reveal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuiManager : MonoBehaviour { //Steuerung aller Guis, Speicherung der Styles, Scrollen, Szenenwechsel mit Gitter
    public GUIStyle stilButton;
    public GUIStyle stilTitel;
    public GUIStyle stilLauftext;
    public GUIStyle stilButtonVR;
    public GUIStyle stilButtonWeiss;
    public GUIStyle stilWarnung;
    public float abstandGui;
    public float guiMultiplikator; //Buttongrößenveränderungszahl
    public float abstandMultiplikator; //Zahl die den Abstand zwischen den Guis verändert
    public float allgeimeineButtonVerzoegerung;
    /// <summary>
    /// Recomputed each OnGUI as screen height / 600 times guiMultiplikator; every size and distance
    /// is multiplied by it.
    /// </summary>
    public float um { get; set; }
    /// <summary>
    /// scroll is the current drag offset in pixels, scrollStarpos is pointer y plus letzterScroll
    /// at press, and letzterScroll is the offset kept between drags.
    /// </summary>
    float scroll;
    float scrollStarpos;
    float letzterScroll;
    /// <summary>
    /// Set on a layer switch so the next OnGUI pass snaps scrolled content to the top; cleared at
    /// the end of that pass.
    /// </summary>
    bool layerGeladenScrollObenAnsetzen;
    public Vector2 globalKlick;
    DeviceManager deviceManager;
    public Gitter gitter;
    public MailScript mailScript;
    public bool scrollend { get; set; }
    public bool getracktAR { get; set; }
    Transform[] alleGuiLayerObjekte;
    GuiAnzeige[] alleGuiAnzeigenFuerLayer;
    GuiSpeziellesLayout speziellesLayout;
    /// <summary>
    /// Offset applied to the last scrolled element in OnGUI; reset to 0 on each layer change.
    /// </summary>
    public float getScroll { get; set; }
    /// <summary>
    /// Name of the active layer; GuiScreenbutton compares it with its own object name and
    /// Ladebildschirm checks it for LoadingScreen.
    /// </summary>
    public string guiLayer { get; set; }
    public Texture debugBild;
    public float effektIntensitaet = 10;
    /// <summary>
    /// With effektGestuft on, element i gets Effekt(i * effektGestuftIntensitaet), so with 0.01 the
    /// third element gets Effekt(0.02).
    /// </summary>
    public bool effektGestuft = true;
    public float effektGestuftIntensitaet = 0.01f;

    void Awake() {
    }

    void Start() {
        deviceManager = GetComponent<DeviceManager>();

        getracktAR = false;
        scrollend = false;

        // A duplicate arriving with a loaded scene destroys itself so only the first persistent
        // instance stays.
        if (FindObjectsOfType<GuiManager>().Length > 1) {
            Destroy(gameObject);
        }

        // Collects all descendant transforms once, this one included; SetzeGuiLayer searches them
        // by name.
        alleGuiLayerObjekte = GetComponentsInChildren<Transform>();

        WechsleGuiLayer("Start");

        DontDestroyOnLoad(this);
    }

    public void TrackingGefunden() {
        getracktAR = true;
    }

    public void TrackingVerloren() {
        getracktAR = false;
    }

    public void ButtonGedrueckt() {
        audio.Play();
    }

    public void WechsleSzene(string wechsle, string wechsleLayer) { //vermeidet Nachladeruckler: beim Wechsel aus einer konkreten Szene zB Snap oder Signup, gibt es ein Ladebild. Beim Wechsel von den Menuitems kommt das Ladebild extra. Wenn zwischen Mudus gewechselt wird, entweder Lade,- und Gitteranimation mit allen Effekten, oder nur LoadingScreen.
        // Three cases: going to Menu, leaving Menu, or scene to scene; they differ in whether the
        // Gitter runs its animation before loading, after it, or both.
        if (wechsle == "Menu") {
            StartCoroutine(SzeneInMenu(wechsle, wechsleLayer));
        } else if (Application.loadedLevelName == "Menu") {
            StartCoroutine(MenuInSzene(wechsle, wechsleLayer));
        } else {
            StartCoroutine(SzeneInSzene(wechsle, wechsleLayer));
        }
    }

    /// <summary>
    /// Closes with the Gitter, waits for it, loads, then returns to portrait with an Empty layer in
    /// between before showing the target layer.
    /// </summary>
    IEnumerator SzeneInMenu(string wechsle, string wechsleLayer) {
        SetzeGuiLayer("LoadingScreen");
        gitter.SzeneWechseln(true);
        // yield return 0 waits one frame; the loop polls Gitter until its animation flag turns
        // true.
        while (gitter.gitteranimationFertig == false) {
            yield return 0;
        }
        AsyncOperation async = Application.LoadLevelAsync(wechsle);
        // Yielding the AsyncOperation resumes the coroutine once the level has loaded.
        yield return async;
        SetzeGuiLayer("Empty");
        deviceManager.ChangeOrientation(DeviceManager.orientations.Portrait);
        SetzeGuiLayer(wechsleLayer);
    }

    /// <summary>
    /// Switches to landscape before loading and only after the load runs SzeneWechseln(false) and
    /// waits for it.
    /// </summary>
    IEnumerator MenuInSzene(string wechsle, string wechsleLayer) {
        SetzeGuiLayer("Empty");
        deviceManager.ChangeOrientation(DeviceManager.orientations.Landscape);

        SetzeGuiLayer("LoadingScreen");
        AsyncOperation async = Application.LoadLevelAsync(wechsle);
        yield return async;
        gitter.SzeneWechseln(false);
        while (gitter.gitteranimationFertig == false) {
            yield return 0;
        }
        SetzeGuiLayer(wechsleLayer);
    }

    IEnumerator SzeneInSzene(string wechsle, string wechsleLayer) {
        SetzeGuiLayer("LoadingScreen");
        gitter.SzeneWechseln(true);
        while (gitter.gitteranimationFertig == false) {
            yield return 0;
        }
        AsyncOperation async = Application.LoadLevelAsync(wechsle);
        yield return async;
        gitter.SzeneWechseln(false);
        while (gitter.gitteranimationFertig == false) {
            yield return 0;
        }
        SetzeGuiLayer(wechsleLayer);
    }

    public void MailGesendet() {
        WechsleGuiLayer("Quote_ThankYou");
    }

    /// <summary>
    /// Layer change without a scene load; GuiScreenbutton and MailGesendet use it.
    /// </summary>
    public void WechsleGuiLayer(string wechsle) {
        SetzeGuiLayer(wechsle);
    }

    void SetzeGuiLayer(string wechsle) {
        // Scroll state is zeroed so the new layer does not inherit the previous layer's drag
        // offset.
        getScroll = 0;
        scroll = 0;
        letzterScroll = 0;
        guiLayer = wechsle;
        // Every descendant whose name matches is taken, so with several matches the last one's
        // components win; with no match the previous layer's elements stay in place.
        foreach (Transform aktuell in alleGuiLayerObjekte) {
            if (aktuell.gameObject.name == guiLayer) {
                speziellesLayout = aktuell.gameObject.GetComponent<GuiSpeziellesLayout>();
                alleGuiAnzeigenFuerLayer = aktuell.gameObject.GetComponents<GuiAnzeige>();
                for (int i = 0; i < alleGuiAnzeigenFuerLayer.Length; i++) {
                    GuiAnzeige anzeige = alleGuiAnzeigenFuerLayer[i];
                    // Resetting the flag keeps each element undrawn in OnGUI, while effektGestuft
                    // is on, until the flag is set again.
                    anzeige.gestuftEinblenden = false;
                    if (effektGestuft) {
                        anzeige.Effekt(i * effektGestuftIntensitaet);
                    } else {
                        anzeige.Effekt(0);
                    }
                }
            }
        }
        layerGeladenScrollObenAnsetzen = true;
        print(wechsle);
    }

    void Update() {
    }

    /// <summary>
    /// Called from OnGUI once per element in the scroll branch; it only reads input, so every
    /// element gets the same offset in a frame.
    /// </summary>
    float Scrollen() {
        if (Input.GetMouseButtonDown(0)) {
            ScrollStart();
        }
        if (Input.GetMouseButton(0)) {
            Scrollend();
        }
        return scroll;
    }

    void ScrollStart() {
        // Adding letzterScroll makes a new drag continue from where the last one ended instead of
        // jumping back to 0.
        scrollStarpos = Input.mousePosition.y + letzterScroll;
    }

    void Scrollend() {
        // Input y grows upward, so dragging up 50 px lowers scroll by 50, which moves the content
        // 50 px up in GUI coordinates.
        scroll = scrollStarpos - Input.mousePosition.y;
    }

    void OnGUI() { //malt die Gui aller Element des physikalischen Layers des Gui manager Objektes abhändig vom Layer
        // klick stays zero unless a press began this frame; zero means no click for the hit tests
        // below.
        Vector2 klick = Vector2.zero;
        if (Input.GetMouseButton(0) && Event.current.type == EventType.Repaint) { // nur einmal pro Frame
            if (Input.touchCount > 0) {
                Touch aktuell = Input.GetTouch(0);
                if (aktuell.phase == TouchPhase.Began) { // Hat irgendein Finger Kontakt mit dem Bildschirm aufgenommen?
                    // Screen coordinates count y from the bottom while GUI rects count from the
                    // top, so y is flipped.
                    klick = new Vector2(aktuell.position.x, Screen.height - aktuell.position.y);
                    if (klick.x < 0) {
                        klick += new Vector2(Screen.width, 0);
                    }
                    if (klick.y < 0) {
                        klick += new Vector2(0, Screen.height);
                    }
                }
            } else if (Input.GetMouseButtonDown(0)) {
                klick = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
                if (klick.x < 0) {
                    klick += new Vector2(Screen.width, 0);
                }
                if (klick.y < 0) {
                    klick += new Vector2(0, Screen.height);
                }
            }
        }
        // Example: a 1200 px high screen with guiMultiplikator 1 gives um = 2.
        um = Screen.height / 600f * guiMultiplikator;
        float groesseV = 1;
        // groesseV is 1, 0.6 or 1.5 from the layer's skalierung, or 1 when the layer has no layout
        // component.
        if (speziellesLayout != null) {
            groesseV = speziellesLayout.groesseVeraendern;
        }
        float laenge = 0;
        float hoechstBreite = 0;
        // A layer with no elements draws nothing; this also keeps the last-element access below in
        // range.
        if (alleGuiAnzeigenFuerLayer.Length == 0) {
            return;
        }
        // First pass: laenge sums each element's extent plus spacing along the run, and
        // hoechstBreite keeps the largest extent across it; horizontal runs use breite along the
        // run and hoehe across.
        for (int i = 0; i < alleGuiAnzeigenFuerLayer.Length; i++) {
            GuiAnzeige aktuell = alleGuiAnzeigenFuerLayer[i];
            if (speziellesLayout != null && speziellesLayout.laufrichtung == GuiSpeziellesLayout.laufrichtungen.horizontal) {
                laenge += aktuell.breite * um * groesseV + aktuell.abstand * um * groesseV * abstandMultiplikator;
                if (aktuell.hoehe * um * groesseV > hoechstBreite) {
                    hoechstBreite = aktuell.hoehe * um * groesseV;
                }
            } else {
                laenge += aktuell.hoehe * um * groesseV + aktuell.abstand * um * groesseV * abstandMultiplikator;
                if (aktuell.breite * um * groesseV > hoechstBreite) {
                    hoechstBreite = aktuell.breite * um * groesseV;
                }
            }
        }
        // The last element has no following gap, so its spacing is removed, then laenge is halved:
        // heights 40 and 60 with spacing 10 and all factors 1 give 40+10+60+10-10 = 110, halved to
        // 55.
        laenge -= alleGuiAnzeigenFuerLayer[alleGuiAnzeigenFuerLayer.Length - 1].abstand * um * groesseV * abstandMultiplikator;

        laenge /= 2;

        // VR_doppeltRendern draws the whole layer twice, once in each screen half, each inside its
        // own scroll view.
        int doppelt = 1;

        if (speziellesLayout != null && speziellesLayout.VR_doppeltRendern) {
            doppelt = 2;
        }

        for (int d = 0; d < doppelt; d++) {
            // Accumulates the extent already placed along the run, giving each element its offset
            // from the block start.
            float abstandHoch = 0;

            Rect scrollRes = new Rect(d * (float)Screen.width / doppelt, 0, ((float)Screen.width / doppelt), Screen.height);
            if (speziellesLayout != null && speziellesLayout.VR_doppeltRendern) {
                GUI.BeginScrollView(scrollRes, Vector2.zero, scrollRes);
            }

            for (int i = 0; i < alleGuiAnzeigenFuerLayer.Length; i++) {
                GuiAnzeige aktuell = alleGuiAnzeigenFuerLayer[i];
                float abstand = aktuell.abstand * um * abstandMultiplikator * groesseV;

                float anzeigeBreite = aktuell.breite * um * groesseV;
                float anzeigeHoehe = aktuell.hoehe * um * groesseV;

                float hoch, breit, breitUmZentrieren, hochUmZentrieren, startXfuerZentrum, startYfuerZentrum, hoechstBreiteHalb;
                // Horizontal runs swap hoch and breit, advance along x through breitUmZentrieren
                // and center the block horizontally by laenge.
                if (speziellesLayout != null && speziellesLayout.laufrichtung == GuiSpeziellesLayout.laufrichtungen.horizontal) {
                    hoch = anzeigeBreite;
                    breit = anzeigeHoehe;
                    startXfuerZentrum = laenge;
                    startYfuerZentrum = breit / 2;
                    breitUmZentrieren = abstandHoch;
                    hochUmZentrieren = 0;
                    hoechstBreiteHalb = laenge;
                } else {
                    hoch = anzeigeHoehe;
                    breit = anzeigeBreite;
                    // Vertical: each element is centered on mitteX by half its own width, and the
                    // block starts laenge above mitteY.
                    startXfuerZentrum = anzeigeBreite / 2;
                    startYfuerZentrum = laenge;
                    breitUmZentrieren = 0;
                    hochUmZentrieren = abstandHoch;
                    hoechstBreiteHalb = hoechstBreite / 2;
                }

                float mitteX = scrollRes.width / 2;
                float mitteY = scrollRes.height / 2;
                // Edge placements put the block randPosAbs (30 scaled by um) from the named
                // border; an axis the placement does not name stays centered, and mitte_mitte
                // changes nothing.
                if (speziellesLayout != null) {
                    float randPosAbs = speziellesLayout.abstandWennPositionAmRand * um;
                    if (speziellesLayout.positionierung == GuiSpeziellesLayout.positionierungen.links_mitte) {
                        mitteX = randPosAbs + hoechstBreiteHalb;
                    }
                    if (speziellesLayout.positionierung == GuiSpeziellesLayout.positionierungen.rechts_mitte) {
                        mitteX = scrollRes.width - randPosAbs - hoechstBreiteHalb;
                    }
                    if (speziellesLayout.positionierung == GuiSpeziellesLayout.positionierungen.mitte_oben) {
                        mitteY = randPosAbs + startYfuerZentrum;
                    }
                    if (speziellesLayout.positionierung == GuiSpeziellesLayout.positionierungen.links_oben) {
                        mitteX = randPosAbs + hoechstBreiteHalb;
                        mitteY = randPosAbs + startYfuerZentrum;
                    }
                    if (speziellesLayout.positionierung == GuiSpeziellesLayout.positionierungen.rechts_oben) {
                        mitteX = scrollRes.width - randPosAbs - hoechstBreiteHalb;
                        mitteY = randPosAbs + startYfuerZentrum;
                    }
                    if (speziellesLayout.positionierung == GuiSpeziellesLayout.positionierungen.mitte_unten) {
                        mitteY = scrollRes.height - randPosAbs - startYfuerZentrum;
                    }
                    if (speziellesLayout.positionierung == GuiSpeziellesLayout.positionierungen.links_unten) {
                        mitteX = randPosAbs + hoechstBreiteHalb;
                        mitteY = scrollRes.height - randPosAbs - startYfuerZentrum;
                    }
                    if (speziellesLayout.positionierung == GuiSpeziellesLayout.positionierungen.rechts_unten) {
                        mitteX = scrollRes.width - randPosAbs - hoechstBreiteHalb;
                        mitteY = scrollRes.height - randPosAbs - startYfuerZentrum;
                    }
                }

                // On the second pass of doubled rendering, x is shifted by one half-screen width.
                float seitlichVerschieben = d * scrollRes.width;

                float startx = mitteX - startXfuerZentrum + breitUmZentrieren + seitlichVerschieben;
                float starty = mitteY - startYfuerZentrum + hochUmZentrieren;

                string zeichenkette = aktuell.text;
                Texture bild = aktuell.bild;
                GUIStyle stil = aktuell.stil;
                // Font size is written into the element's style object each pass: schriftgroesse
                // 14 with um 2 and groesseV 1 gives round(33.6) = 34.
                stil.fontSize = (int)Mathf.Round(aktuell.schriftgroesse * um * groesseV * 1.2f);
                float effekt = aktuell.effekt * um * groesseV;
                // effekt offsets x for buttons and images and y for text; it is 0 unless effektEin
                // is set.
                if (!aktuell.effektEin) {
                    effekt = 0;
                }

                //langsames scrollen
                float abstOben = 30 * um;
                // Scrolling applies only when the full block (2 * laenge) is taller than the
                // screen minus a 30 * um margin at top and bottom: with um 1 on a 600 px screen, a
                // block longer than 540 scrolls.
                if (laenge * 2 > scrollRes.height - 2 * abstOben) {

                    float gescrolltStarty = starty + Scrollen();

                    // On the first pass after a layer change the element is pinned to the top
                    // margin and scroll and letzterScroll are set so the next drag starts from
                    // there.
                    if (layerGeladenScrollObenAnsetzen) {
                        gescrolltStarty = abstandHoch + abstOben;
                        letzterScroll = abstandHoch + abstOben - starty;
                        scroll = letzterScroll;
                    }


                    // Releasing stores the current offset as the base for the next drag.
                    if (Input.GetMouseButtonUp(0)) {
                        letzterScroll = scroll;
                    }
                    // Lower clamp: the block's bottom edge may not rise above the bottom margin;
                    // on release letzterScroll takes the clamped offset so the next drag starts at
                    // the limit.
                    if (gescrolltStarty < scrollRes.height + abstandHoch - laenge * 2 - abstOben) {
                        gescrolltStarty = scrollRes.height + abstandHoch - laenge * 2 - abstOben;
                        if (Input.GetMouseButtonUp(0)) {
                            letzterScroll = scrollRes.height + abstandHoch - laenge * 2 - abstOben - starty;
                        }
                    }
                    // Upper clamp: the element may not sit lower than its unscrolled offset plus
                    // the top margin.
                    if (gescrolltStarty > abstandHoch + abstOben) {
                        gescrolltStarty = abstandHoch + abstOben;
                        if (Input.GetMouseButtonUp(0)) {
                            letzterScroll = abstandHoch + abstOben - starty;
                        }
                    }
                    // Ends up holding the offset of the last scrolled element in this pass.
                    getScroll = gescrolltStarty - starty;
                    starty = gescrolltStarty;
                }

                float alteAbstandHoch = abstandHoch; //aktuellen Abstand zu Start retten
                abstandHoch += hoch + abstand; //nach Element nicht verschobenen Abstand speichern

                //wechsel in die physikalischen Dimensionen des Controlles
                if (speziellesLayout != null && speziellesLayout.laufrichtung == GuiSpeziellesLayout.laufrichtungen.horizontal) {
                    // Horizontal runs discard the scrolled y and recompute it unscrolled.
                    starty = mitteY - startYfuerZentrum + hochUmZentrieren;
                }
                // With staggered reveal on, an element draws only once gestuftEinblenden is set;
                // with it off every element draws.
                if (!effektGestuft || aktuell.gestuftEinblenden) {
                    // Buttons are drawn as labels and hit-tested against klick; the hit box uses
                    // startx without the effekt offset.
                    if (aktuell is GuiButton) {
                        /*Anzeige Buttonbilder*/
                        if (aktuell.bild) {
                            GUI.Label(new Rect(startx + effekt, starty, anzeigeBreite, anzeigeHoehe), bild, stil);
                            if (klick != Vector2.zero && klick.x > startx && klick.x < startx + anzeigeBreite && klick.y > starty && klick.y < starty + anzeigeHoehe) {
                                aktuell.WerdeGedrueckt();
                            }
                        } else { //Anzeige Buttontext
                            GUI.Label(new Rect(startx + effekt, starty, anzeigeBreite, anzeigeHoehe), zeichenkette, stil);
                            if (klick != Vector2.zero && klick.x > startx && klick.x < startx + anzeigeBreite && klick.y > starty && klick.y < starty + anzeigeHoehe) {
                                aktuell.WerdeGedrueckt();
                            }
                        }

                    }

                    if (aktuell is GuiBild) {
                        GUI.DrawTexture(new Rect(startx + effekt, starty, anzeigeBreite, anzeigeHoehe), bild);
                    }

                    if (aktuell is GuiText) {
                        GuiText aktText = aktuell as GuiText;
                        // Alignment from GuiText's buendig is written into its style before
                        // drawing.
                        aktText.stil.alignment = aktText.buendig;
                        /*Anzeige Text*/
                        GUI.Label(new Rect(startx, starty + effekt, anzeigeBreite, anzeigeHoehe), zeichenkette, stil);
                    }

                    if (aktuell is GuiPopup) {
                        print("test");
                    }
                }
            }

            if (speziellesLayout != null && speziellesLayout.VR_doppeltRendern) {
                GUI.EndScrollView();
            }
        }
        // Cleared after the first full pass so the top snap happens once per layer change.
        layerGeladenScrollObenAnsetzen = false;
    }
}
