// Die Level der App, wie die Engine sie aus ihren Szenen laden würde (die Szenen selbst werden hier
// nicht geschrieben): das Menu mit dem GuiManager und seinen Layern, und das AR-Level mit dem Marker,
// dem ARManager und seinen drei Modellen. Bilder sind leere Platzhalter, Klänge haben nur eine Länge.
using UnityEngine;
using Vuforia;

/// <summary>
/// Registers the two builders with the host and loads the menu. Each builder runs later inside
/// Host.LevelLaden, after the host has removed the previous level's root objects that were not kept
/// with DontDestroyOnLoad. AddComponent on an active object calls Awake at once, so the fields set
/// here are in place from Start on, never during Awake. Layer objects are named the way the
/// buttons' layer switches name them, and the example finds the GUI through the object name
/// GuiManager.
/// </summary>
public static class Szenen {

    public static void Starten() {
        // Clearing the host first drops any earlier world, registrations and input, and resets
        // time, the seed and a 1080 x 1920 portrait screen, so every start begins alike.
        Host.Zuruecksetzen();
        // Registration order gives the level numbers sent with OnLevelWasLoaded: Menu 0, AR 1.
        Host.Szene("Menu", Menu);
        Host.Szene("AR", AR);
        // LoadLevel only records the request, and the frame below builds the menu at its end.
        // After that frame the menu objects exist and have had Awake and OnLevelWasLoaded, but
        // their Start and first Update come with the next frame, that is with the first command.
        Application.LoadLevel("Menu");
        Host.Schritt(Host.Bildzeit);
    }

    /// <summary>
    /// A parent that is null or destroyed gives a root object. The position is set after parenting,
    /// so it is local to the parent.
    /// </summary>
    static GameObject Objekt(string name, GameObject eltern, float x = 0, float y = 0, float z = 0) {
        GameObject objekt = new GameObject(name);
        objekt.transform.parent = eltern ? eltern.transform : null;
        objekt.transform.localPosition = new Vector3(x, y, z);
        return objekt;
    }

    static GuiText Text(GameObject layer, string inhalt, bool titel) {
        GuiText text = layer.AddComponent<GuiText>();
        text.inhaltText = inhalt;
        text.titel = titel;
        text.ausrichtung = GuiText.buendigkeiten.mitte;
        return text;
    }

    static GuiButton Knopf(GameObject layer, string inhalt, string layerWechseln, string szeneWechseln, string funktionsaufruf) {
        GuiButton knopf = layer.AddComponent<GuiButton>();
        knopf.inhaltText = inhalt;
        knopf.layerWechseln = layerWechseln;
        knopf.szeneWechseln = szeneWechseln;
        knopf.funktionsaufruf = funktionsaufruf;
        return knopf;
    }

    static T Einzelbutton<T>(string text, string szeneWechseln, string layerWechseln) where T : GuiEinzelbutton {
        // Every call makes its own root object with the same name AR_Szene, so GameObject.Find by
        // that name gives whichever of them was created first and is still active.
        T knopf = Objekt("AR_Szene", null).AddComponent<T>();
        knopf.text = text;
        knopf.szeneWechseln = szeneWechseln;
        knopf.layerWechseln = layerWechseln;
        knopf.buttonBreite = 150;
        return knopf;
    }

    static void Menu() {
        // The camera keeps the identity rotation, so it looks along +z, and its MainCamera tag
        // lets Camera.main find it.
        Objekt("Main Camera", null, 0, 0, -10).AddComponent<Camera>().gameObject.tag = "MainCamera";

        GameObject manager = Objekt("GuiManager", null);
        GuiManager gui = manager.AddComponent<GuiManager>();
        manager.AddComponent<DeviceManager>();
        manager.AddComponent<AudioSource>();
        gui.stilButton = new GUIStyle();
        gui.stilTitel = new GUIStyle();
        gui.stilLauftext = new GUIStyle();
        gui.stilButtonVR = new GUIStyle();
        gui.stilButtonWeiss = new GUIStyle();
        gui.stilWarnung = new GUIStyle();
        gui.guiMultiplikator = 1;
        gui.abstandMultiplikator = 1;
        gui.allgeimeineButtonVerzoegerung = 0.2f;

        // MailScript must share this object with the GuiManager, since a successful Send calls
        // GetComponent<GuiManager>() on its own object.
        gui.mailScript = manager.AddComponent<MailScript>();
        // All three sender fields are filled and the address matches MailScript's pattern, so Send
        // gets past both checks and tries to deliver to its configured server and port.
        gui.mailScript.absenderName = "Erika Mustermann";
        gui.mailScript.absenderMail = "erika@example.org";
        gui.mailScript.nachricht = "Bitte senden Sie mir ein Angebot für die AR-App.";
        gui.mailScript.empfaengerMail = "angebote@example.org";

        GameObject gitter = Objekt("Gitter", null);
        gui.gitter = gitter.AddComponent<Gitter>();
        // Twelve tiles in four columns and three rows: tile i sits at column i % 4 and row i / 4,
        // so tile 7 is at (3, 1). Scale zero leaves the grid hidden until Gitter grows the tiles
        // toward 1.
        for (int i = 0; i < 12; i++) {
            Objekt("Kachel" + i, gitter, i % 4, i / 4).transform.localScale = Vector3.zero;
        }

        GameObject lade = Objekt("Ladebildschirm", null);
        lade.AddComponent<Animation>();
        Ladebildschirm ladebildschirm = lade.AddComponent<Ladebildschirm>();
        ladebildschirm.modell = Objekt("Lademodell", lade);
        ladebildschirm.modell.AddComponent<Renderer>();

        GameObject start = Objekt("Start", manager);
        start.AddComponent<GuiBild>().inhaltBild = new Texture2D(400, 200);
        Text(start, "Tippen zum Starten", true);
        GuiScreenbutton weiter = start.AddComponent<GuiScreenbutton>();
        weiter.layerWechseln = "LOGO_0";
        weiter.szeneWechseln = "";

        GameObject hauptmenu = Objekt("LOGO_0", manager);
        Text(hauptmenu, "Hauptmenü", true);
        // The first button sets both a layer and a scene, the second only a layer, and the third
        // only a function name; empty strings fill the switches a button does not use.
        Knopf(hauptmenu, "AR starten", "AR_Szene", "AR", "");
        Knopf(hauptmenu, "Angebot anfragen", "Quote", "", "");
        Knopf(hauptmenu, "Marker herunterladen", "", "", "OpenDownload");

        GameObject angebot = Objekt("Quote", manager);
        Text(angebot, gui.mailScript.nachricht, false);
        Knopf(angebot, "Senden", "", "", "SendMail");
        Knopf(angebot, "Zurück", "LOGO_0", "", "");

        GameObject danke = Objekt("Quote_ThankYou", manager);
        Text(danke, "Vielen Dank für Ihre Anfrage!", true);
        Knopf(danke, "Zurück", "LOGO_0", "", "");

        GameObject arSzene = Objekt("AR_Szene", manager);
        arSzene.AddComponent<GuiSpeziellesLayout>().positionierung = GuiSpeziellesLayout.positionierungen.rechts_mitte;
        Knopf(arSzene, "Auto", "", "", "ModellAuto").groesse = GuiAnzeige.breiten.klein;
        Knopf(arSzene, "Haus", "", "", "ModellHaus").groesse = GuiAnzeige.breiten.klein;
        Knopf(arSzene, "Schuh", "", "", "ModellSchuh").groesse = GuiAnzeige.breiten.klein;

        GameObject laden = Objekt("LoadingScreen", manager);
        Text(laden, "Laden ...", true);
        laden.AddComponent<GuiLoadingScreen>();

        Objekt("Empty", manager);
    }

    static void AR() {
        // With the identity rotation the marker at the origin lies 30 units ahead and 10 below. On
        // the 1080 x 1920 screen with 60 degrees the focal length is 960 / tan 30° ≈ 1663 pixels,
        // so WorldToScreenPoint puts the origin at x 540 and y 960 − 10/30 · 1663 ≈ 406 from the
        // bottom.
        Objekt("ARCamera", null, 0, 10, -30).AddComponent<Camera>().gameObject.tag = "MainCamera";

        GameObject marker = Objekt("HOLO_gold", null);
        marker.AddComponent<TrackableBehaviour>().TrackableName = "HOLO_gold";
        marker.AddComponent<WireframeTrackableEventHandler>();
        marker.AddComponent<WireframeBehaviour>();

        // The ARManager and all three models are children of the marker, so they move with it and
        // are removed with it when the AR level is unloaded.
        GameObject ar = Objekt("ARManager", marker);
        ARManager arManager = ar.AddComponent<ARManager>();
        arManager.auto = Auto(ar);
        arManager.haus = Haus(ar);
        arManager.schuh = Schuh(ar);
        // All three models were built active, so their components have already had Awake.
        // Switching two off keeps their Start and Update from running until they are shown.
        arManager.haus.SetActive(false);
        arManager.schuh.SetActive(false);

        GuiEinzelbutton zurueck = Einzelbutton<GuiEinzelbutton>("Menü", "Menu", "LOGO_0");
        zurueck.links = true;
        zurueck.oben = true;
        GuiHinweisTrackTheMarker hinweis = Einzelbutton<GuiHinweisTrackTheMarker>("Bitte den Marker ins Bild halten", "", "");
        hinweis.unten = true;
        hinweis.klickbar = false;
    }

    static GameObject Auto(GameObject ar) {
        GameObject auto = Objekt("Auto", ar);
        GameObject wagen = Objekt("Wagen", auto);
        wagen.AddComponent<AudioSource>();
        AutoExplosion explosion = wagen.AddComponent<AutoExplosion>();
        explosion.modell = Objekt("Karosserie", wagen);
        Transform[] raeder = new Transform[4];
        for (int i = 0; i < 4; i++) {
            // Wheels 0 and 1 sit at x 2 and become the front wheels, and 2 and 3 sit at x −2. Even
            // indices get z 1 and odd ones z −1, so wheel 3 is at (−2, −0.5, −1).
            raeder[i] = Objekt("Rad" + i, explosion.modell, i < 2 ? 2 : -2, -0.5f, i % 2 == 0 ? 1 : -1).transform;
        }
        explosion.alleRaeder = raeder;
        explosion.vorderRaeder = new Transform[] { raeder[0], raeder[1] };
        Teil(explosion.modell, "Motor", 2, 0.5f, 0, "Der Motor treibt den Wagen an.");
        Teil(explosion.modell, "Tuer", 0, 0.5f, 1, "Die Tür öffnet den Innenraum.");
        // This runs after the parts are added, so the body, every wheel and both parts get a
        // renderer; GetComponentsInChildren includes the body itself.
        foreach (Transform t in explosion.modell.GetComponentsInChildren<Transform>()) {
            t.gameObject.AddComponent<Renderer>();
        }
        explosion.strasse = Objekt("Strasse", auto, 0, -1, 0);
        explosion.strasse.AddComponent<Renderer>();
        explosion.strasseNormal = new Texture2D(512, 512);
        explosion.strasseSpeed = new Texture2D(512, 512);
        explosion.weiss = new Texture2D(32, 32);
        explosion.weissOffen = new Texture2D(32, 32);
        explosion.rot = 360;
        explosion.stilBeschreibungstafel = new GUIStyle();
        explosion.stilTiteltafel = new GUIStyle();

        GameObject klang = Objekt("Klang", auto);
        CarScene sound = klang.AddComponent<CarScene>();
        sound.startUp = new AudioClip(2);
        sound.explode = new AudioClip(1.5f);
        sound.implode = new AudioClip(1.5f);
        sound.stillAmbientFiles = new AudioClip[] { new AudioClip(10), new AudioClip(12) };
        sound.oneShots = klang.AddComponent<AudioSource>();
        sound.driving = klang.AddComponent<AudioSource>();
        sound.drivingAmbient = klang.AddComponent<AudioSource>();
        sound.stillAmbient = klang.AddComponent<AudioSource>();
        sound.drivingAmbient.volume = 0;
        sound.stillAmbient.volume = 0;
        sound.speed = Objekt("Speed", klang).AddComponent<ParticleSystem>();
        sound.speedSlow = Objekt("SpeedSlow", klang).AddComponent<ParticleSystem>();
        sound.auto = explosion;
        explosion.sound = sound;
        return auto;
    }

    static void Teil(GameObject modell, string bezeichnung, float x, float y, float z, string beschreibung) {
        AutoteilGUI teil = Objekt(bezeichnung, modell, x, y, z).AddComponent<AutoteilGUI>();
        teil.bezeichung = bezeichnung;
        teil.beschreibung = beschreibung;
    }

    static GameObject Haus(GameObject ar) {
        GameObject haus = Objekt("Haus", ar);
        haus.AddComponent<Renderer>();
        haus.AddComponent<Collider>().radius = 3;
        haus.AddComponent<RotateObjectAR>();
        HideableObject versteckbar = haus.AddComponent<HideableObject>();
        versteckbar.linkedObject = Objekt("Dach", haus, 0, 3, 0);
        versteckbar.linkedObject.AddComponent<Renderer>();
        haus.AddComponent<InputTouch>().debugText = Objekt("DebugText", haus, 0, 6, 0).AddComponent<TextMesh>();

        GameObject figur = Objekt("Figur", haus, 4, 0, 0);
        figur.AddComponent<NavMeshAgent>();
        RandomTargets ziele = figur.AddComponent<RandomTargets>();
        ziele.graphics = Objekt("Grafik", figur);
        ziele.graphics.AddComponent<Animator>();
        // The targets are children of the house, not of the figure, so they stay put while the
        // figure walks.
        ziele.allTargets = new Transform[] { Objekt("Ziel1", haus, 5, 0, 5).transform, Objekt("Ziel2", haus, -5, 0, 5).transform, Objekt("Ziel3", haus, 0, 0, -5).transform };
        ziele.choosen = false;
        ziele.chooseSpeed = new Vector2(1, 2);
        return haus;
    }

    static GameObject Schuh(GameObject ar) {
        GameObject schuh = Objekt("Schuh", ar);
        GameObject plattform = Objekt("platformShoes", schuh);
        AllShoes alle = plattform.AddComponent<AllShoes>();
        ArticlesSound musik = plattform.AddComponent<ArticlesSound>();
        alle.allShoeObjects = new GameObject[3];
        musik.sources = new AudioSource[3];
        for (int i = 0; i < 3; i++) {
            alle.allShoeObjects[i] = Objekt("Schuh" + (i + 1), plattform);
            alle.allShoeObjects[i].AddComponent<Renderer>();
            // Only the first shoe starts visible. All three sound sources on the platform start at
            // volume 0, one per shoe.
            alle.allShoeObjects[i].SetActive(i == 0);
            musik.sources[i] = plattform.AddComponent<AudioSource>();
            musik.sources[i].volume = 0;
        }
        alle.sound = musik;
        plattform.AddComponent<SwitchShoes>().direction = 1;
        return schuh;
    }
}
