using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;
using static Hilfe;

public class ARTests {

    /// <summary>
    /// Looks the ARManager up by name on every read, so after a reset or a scene change it returns
    /// the current object.
    /// </summary>
    static ARManager Modelle { get { return Finde<ARManager>("ARManager"); } }

    [Fact]
    public void MarkerSchaltetAllesDarunterUndDenHinweis() {
        ImAR();
        TrackableBehaviour marker = Finde<TrackableBehaviour>("HOLO_gold");
        Assert.NotNull(Gezeichnet("Bitte den Marker ins Bild halten"));

        // One frame after each status change lets the scene react before the checks.
        marker.StatusSetzen(TrackableBehaviour.Status.NOT_FOUND);
        Host.Schritt(Host.Bildzeit);
        // Passing true also collects renderers on inactive children, so every renderer below the
        // marker must follow the status.
        Assert.All(marker.GetComponentsInChildren<Renderer>(true), r => Assert.False(r.enabled));
        Assert.False(Modelle.haus.GetComponent<Collider>().enabled);
        Assert.False(marker.GetComponent<WireframeBehaviour>().enabled);
        Assert.NotNull(Gezeichnet("Bitte den Marker ins Bild halten"));

        marker.StatusSetzen(TrackableBehaviour.Status.TRACKED);
        Host.Schritt(Host.Bildzeit);
        Assert.All(marker.GetComponentsInChildren<Renderer>(true), r => Assert.True(r.enabled));
        Assert.True(Modelle.haus.GetComponent<Collider>().enabled);
        Assert.True(marker.GetComponent<WireframeBehaviour>().enabled);
        Assert.Null(Gezeichnet("Bitte den Marker ins Bild halten"));
        Assert.True(Gui.getracktAR);
    }

    [Fact]
    public void AutoExplodiertAufTippenUndSetztSichWiederZusammen() {
        ImAR();
        AutoExplosion auto = Modelle.auto.GetComponentInChildren<AutoExplosion>();
        CarScene klang = auto.sound;
        Transform motor = GameObject.Find("Motor").transform;
        Vector3 motorStart = motor.localPosition;
        float rad = auto.alleRaeder[0].localEulerAngles.x;
        Vector2 strasse = auto.strasse.renderer.material.mainTextureOffset;
        // Before any tap the car drives: after 0.1 s the first wheel has turned, the road texture
        // offset has moved to a smaller x, and the speed sound plays.
        Host.Laufe(0.1f);
        Assert.NotEqual(rad, auto.alleRaeder[0].localEulerAngles.x);
        Assert.True(auto.strasse.renderer.material.mainTextureOffset.x < strasse.x);
        Assert.True(klang.speed.isPlaying);

        // A tap at (960, 540) starts the sequence: the phase is boden at once and the sound
        // switches. Two seconds later the phase is explosion, the car is at about y = 10, the
        // engine has moved more than 0.7 from its start, and its label and description are drawn.
        Host.Tippe(960, 540);
        Assert.Equal("boden", auto.phase);
        Assert.False(klang.driving.isPlaying);
        Assert.True(klang.stillAmbient.isPlaying);
        Host.Laufe(2);
        Assert.Equal("explosion", auto.phase);
        Assert.Equal(10, auto.transform.position.y, 0.1);
        Assert.True(Vector3.Distance(motorStart, motor.localPosition) > 0.7f);
        Assert.NotNull(Gezeichnet("Motor"));
        Assert.NotNull(Gezeichnet("Der Motor treibt den Wagen an."));
        Assert.True(klang.speedSlow.isPlaying);
        Assert.False(klang.speed.isPlaying);

        // A second tap reverses it: after 2 s the engine is back within 0.01 of its start, the
        // label is gone and the car is at about y = 0.
        Host.Tippe(960, 540);
        Host.Laufe(2);
        Assert.Equal("fahren", auto.phase);
        Assert.Equal(0, Vector3.Distance(motorStart, motor.localPosition), 0.01);
        Assert.Null(Gezeichnet("Motor"));
        Assert.True(klang.driving.isPlaying);
        Assert.Equal(0, auto.transform.position.y, 0.1);
    }

    [Fact]
    public void Auto_UntererStreifenLangerDruckUndAufbereiten() {
        ImAR();
        AutoExplosion auto = Modelle.auto.GetComponentInChildren<AutoExplosion>();
        // A tap low on the screen (y = 1000) and a swipe of 0 must both leave the car driving.
        Host.Tippe(960, 1000);
        Host.Laufe(0.5f);
        Assert.Equal("fahren", auto.phase);
        Host.Wische(0);
        Host.Laufe(0.5f);
        Assert.Equal("fahren", auto.phase);

        Host.Tippe(960, 540);
        Host.Laufe(2);
        Assert.Equal("explosion", auto.phase);
        // Tapping the drawn Auto button during the explosion brings the car back together within
        // 0.3 s. Wheel Rad0 must then sit at its local position (2, -0.5, 1).
        TippeAuf("Auto");
        Host.Laufe(0.3f);
        Assert.Equal("fahren", auto.phase);
        Assert.True(auto.autoZusammen);
        Assert.Equal(Vector3.zero, GameObject.Find("Rad0").transform.localPosition - new Vector3(2, -0.5f, 1));
    }

    [Fact]
    public void SchuhkarussellZeigtDenNaechstenUndBlendetDieMusikUeber() {
        ImAR();
        // The Schuh button shows the shoe model and deactivates the car. After 2 s the first music
        // track is above volume 0.4.
        TippeAuf("Schuh");
        Host.Laufe(0.5f);
        Assert.True(Modelle.schuh.activeSelf);
        Assert.False(Modelle.auto.activeSelf);
        AllShoes schuhe = Finde<AllShoes>("platformShoes");
        AudioSource[] musik = schuhe.sound.sources;
        Host.Laufe(2);
        Assert.True(musik[0].volume > 0.4f);

        // A tap at (500, 500) advances to shoe 1. After 1 s the music has crossfaded: track 1 is
        // above 0.1 and track 0 has dropped below 0.4.
        Host.Tippe(500, 500);
        Host.Laufe(1);
        Assert.Equal(1, schuhe.currentShoe);
        Assert.False(schuhe.allShoeObjects[0].activeSelf);
        Assert.True(schuhe.allShoeObjects[1].activeSelf);
        Assert.True(musik[1].volume > 0.1f);
        Assert.True(musik[0].volume < 0.4f);

        // The index changes on the tap itself, without time passing. Two taps from 1 give 2, then
        // 0, so the carousel wraps after three shoes. With direction -1, a tap from 0 wraps back
        // to 2, and exactly one shoe stays active.
        Host.Tippe(500, 500);
        Host.Tippe(500, 500);
        Assert.Equal(0, schuhe.currentShoe);
        schuhe.GetComponent<SwitchShoes>().direction = -1;
        Host.Tippe(500, 500);
        Assert.Equal(2, schuhe.currentShoe);
        Assert.Single(schuhe.allShoeObjects, s => s.activeSelf);
    }

    [Fact]
    public void WischenDrehtTippenVerstecktUndBenennt() {
        ImAR();
        TippeAuf("Haus");
        Host.Laufe(0.5f);
        GameObject haus = Modelle.haus;
        Renderer dach = GameObject.Find("Dach").renderer;

        // A swipe of 100 must leave the house at local y 340°, that is 20° below a full turn, and
        // must not hide the roof.
        Host.Wische(100);
        Assert.Equal(360 - 20, haus.transform.localEulerAngles.y, 0.1);
        Assert.True(dach.enabled);

        // WorldToScreenPoint counts y from the bottom, while Host.Tippe counts it from the top,
        // hence Screen.height - punkt.y. Tapping the house hides the roof and names it in the
        // debug text.
        Vector3 punkt = Camera.main.WorldToScreenPoint(haus.transform.position);
        Host.Tippe(punkt.x, Screen.height - punkt.y);
        Assert.False(dach.enabled);
        Assert.Equal("Haus", haus.GetComponent<InputTouch>().debugText.text);
        // A tap in the lower strip (y = 1050) keeps the roof hidden. A tap in the middle shows it
        // again.
        Host.Tippe(960, 1050);
        Assert.False(dach.enabled);
        Host.Tippe(960, 540);
        Assert.True(dach.enabled);
    }

    [Fact]
    public void FigurGehtZuZufallszielenUndDerAnimatorKenntIhrTempo() {
        ImAR();
        TippeAuf("Haus");
        Host.Laufe(0.5f);
        RandomTargets figur = Modelle.haus.GetComponentInChildren<RandomTargets>();
        Animator animator = figur.graphics.GetComponent<Animator>();
        Vector3 start = figur.transform.position;

        // While walking, the animator's velocity parameter equals 3.5, and within 0.5 s the figure
        // has covered more than one unit.
        Host.Laufe(0.5f);
        Assert.Equal(3.5f, animator.GetFloat("velocity"), 0.01);
        Assert.True(Vector3.Distance(start, figur.transform.position) > 1);
        System.Collections.Generic.HashSet<int> ziele = new System.Collections.Generic.HashSet<int>();
        bool gewartet = false;
        // Over 20 one-second steps the figure must reach more than one distinct target and must
        // stand still (velocity 0) at least once.
        for (int i = 0; i < 20; i++) {
            Host.Laufe(1);
            ziele.Add(figur.lastTarget);
            gewartet = gewartet || animator.GetFloat("velocity") == 0;
        }
        Assert.True(ziele.Count > 1);
        Assert.True(gewartet);

        // With one target the next one is the same, and the search still ends.
        figur.allTargets = new[] { figur.allTargets[1] };
        // Laufe runs on a worker thread with a 10 s wall-clock limit, so a target search that
        // never ends fails the test instead of hanging it.
        Assert.True(System.Threading.Tasks.Task.Run(() => Host.Laufe(10)).Wait(10000));
        Assert.Equal(figur.allTargets[0].position, figur.GetComponent<NavMeshAgent>().destination);
    }

    [Fact]
    public void ObjektwechselNachDemLaden() {
        // The builder given to Host.Szene creates the objects when level Spiel loads. The 0.1 s
        // step lets them start and receive the level-loaded message.
        Host.Zuruecksetzen();
        SwitchObject_Action aktion = null;
        SwitchObject wechsel = null;
        Host.Szene("Spiel", () => {
            wechsel = new GameObject("GameManager").AddComponent<SwitchObject>();
            wechsel.allObjects = new[] { new GameObject("A"), new GameObject("B"), new GameObject("C") };
            aktion = new GameObject("Knopf").AddComponent<SwitchObject_Action>();
        });
        Application.LoadLevel("Spiel");
        Host.Laufe(0.1f);

        // The calls go through the ActionBase reference, so the override is what runs. Action(2)
        // and then Action(1) leave only B active and the index at 1.
        ActionBase basis = aktion;
        basis.Action(2);
        basis.Action(1);
        Assert.Equal(1, wechsel.currentActive);
        Assert.Equal(new[] { false, true, false }, wechsel.allObjects.Select(o => o.activeSelf).ToArray());

        // In the first level no level-loaded message comes; without a GameManager nothing switches.
        Host.Zuruecksetzen();
        wechsel = new GameObject("GameManager").AddComponent<SwitchObject>();
        wechsel.allObjects = new[] { new GameObject("A"), new GameObject("B") };
        basis = new GameObject("Knopf").AddComponent<SwitchObject_Action>();
        // The objects here are created without loading a level, and Action(1) still reaches the
        // GameManager.
        Host.Laufe(0.1f);
        basis.Action(1);
        Assert.Equal(1, wechsel.currentActive);
        Host.Zuruecksetzen();
        // With no GameManager in the reset world, this call only has to complete without throwing.
        new GameObject("Knopf").AddComponent<SwitchObject_Action>().Action(1);
    }

    [Fact]
    public void SplitViewVerdoppeltDieHintergrundkamera() {
        // FetchBG leaves the background camera alone for the first 1.9 s. By 2.2 s it has taken
        // that camera as its first child and added a second one. The two cameras split the screen
        // into left and right halves, and the right one has an x scale of 2.7.
        Host.Zuruecksetzen();
        Camera hintergrund = new GameObject("BackgroundCamera(Clone)").AddComponent<Camera>();
        FetchBG split = new GameObject("SplitView").AddComponent<FetchBG>();
        Host.Laufe(1.9f);
        Assert.Null(hintergrund.transform.parent);

        Host.Laufe(0.3f);
        Camera[] kameras = split.GetComponentsInChildren<Camera>();
        Assert.Equal(2, kameras.Length);
        Assert.Equal(new Rect(0, 0, 0.5f, 1).ToString(), kameras[0].rect.ToString());
        Assert.Equal(new Rect(0.5f, 0, 0.5f, 1).ToString(), kameras[1].rect.ToString());
        Assert.Equal(2.7f, kameras[1].transform.localScale.x, 0.001);
        Assert.Same(hintergrund, kameras[0]);
    }

    [Fact]
    public void TrackingdatenWerdenKopiertDannWirdDasObjektGrau() {
        // Walks up from the test binary's folder until src/StreamingAssets exists. Persistent data
        // goes to a fresh temporary folder, so every run copies the files anew.
        Host.Zuruecksetzen();
        string quelle = System.AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(quelle, "src", "StreamingAssets"))) {
            quelle = Path.GetDirectoryName(quelle);
        }
        Application.streamingAssetsPath = Path.Combine(quelle, "src", "StreamingAssets");
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        GameObject objekt = new GameObject("Marker");
        objekt.AddComponent<Renderer>();
        new GameObject("Laden").AddComponent<vuforiaDataFetch>().obj = objekt;
        // Within 0.2 s the XML must be copied with identical text and the .dat file must exist.
        // The object must be gray and the time scale back at 1.
        Host.Laufe(0.2f);

        Assert.Equal(File.ReadAllText(Application.streamingAssetsPath + "/QCAR/HOLO_gold.xml"), File.ReadAllText(Application.persistentDataPath + "/QCAR/HOLO_gold.xml"));
        Assert.True(File.Exists(Application.persistentDataPath + "/QCAR/HOLO_gold.dat"));
        Assert.Equal(Color.gray, objekt.renderer.sharedMaterial.color);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void KleineEffekte() {
        // Both scaleUp objects aim for scale 2 over 0.5 s. With zDimension set, x is already 2
        // after one frame while y is still below 0.5, so only y grows.
        Host.Zuruecksetzen();
        scaleUp wachsen = new GameObject("Wachsen").AddComponent<scaleUp>();
        wachsen.scaleGoal = 2;
        wachsen.maxTime = 0.5f;
        scaleUp saeule = new GameObject("Saeule").AddComponent<scaleUp>();
        saeule.scaleGoal = 2;
        saeule.maxTime = 0.5f;
        saeule.zDimension = true;
        GameObject weg = new GameObject("Weg");
        weg.AddComponent<destroyAFter>();
        Transform dreher = new GameObject("Dreher").AddComponent<RotationSimple>().transform;
        DeviceManager geraet = new GameObject("Geraet").AddComponent<DeviceManager>();
        Host.Schritt(Host.Bildzeit);
        Assert.True(saeule.transform.localScale.y < 0.5f);
        Assert.Equal(2, saeule.transform.localScale.x);
        Host.Laufe(1);

        Assert.Equal(2, wachsen.transform.localScale.x, 0.15);
        Assert.Equal(2, saeule.transform.localScale.y, 0.15);
        // Unity's bool conversion of an object is false once it has been destroyed, so
        // destroyAFter must have removed Weg within the second.
        Assert.False(weg);
        Assert.NotEqual(Vector3.zero, dreher.localEulerAngles);
        geraet.ChangeOrientation(DeviceManager.orientations.Landscape);
        Assert.True(Screen.width > Screen.height);
    }
}
