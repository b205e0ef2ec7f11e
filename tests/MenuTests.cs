/*
 * Tests for the menu GUI and its scene changes, all driven from outside through Host. Each test
 * builds a scene with ImMenu, ImAR or Szenen.Starten, advances time with Host.Schritt or
 * Host.Laufe, and taps or swipes screen points. It then checks the rectangles and texts recorded
 * in Host.Zeichnungen, the current Gui.guiLayer and the loaded level. The mail test also starts a
 * local SMTP process and reads back what it printed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using static Hilfe;

public class MenuTests {

    [Fact]
    public void LayerZeichnetElementeZentriertUntereinander() {
        ImMenu();

        // The order of the texts is the drawing order, which is the top-to-bottom order of the
        // column.
        string[] texte = Host.Zeichnungen.Select(z => z.text).ToArray();
        Assert.Equal(new[] { "Hauptmenü", "AR starten", "Angebot anfragen", "Marker herunterladen" }, texte);
        // 200 wide, 50 high, 25 apart, scaled by 1920 / 600; the column centred on the screen.
        Assert.All(Host.Zeichnungen, z => Assert.Equal(220, z.rect.x, 0.01));
        // Each button is 160 high with an 80 gap, so the column is 4 * 160 + 3 * 80 = 880 high. It
        // starts at (1920 - 880) / 2 = 520 and steps by 240.
        Assert.Equal(new float[] { 520, 760, 1000, 1240 }, Host.Zeichnungen.Select(z => z.rect.y).ToArray());
    }

    [Fact]
    public void SpeziellesLayout_RandpositionHorizontalUndDoppeltFuerVR() {
        Szenen.Starten();
        GameObject layer = GameObject.Find("AR_Szene");
        GuiSpeziellesLayout layout = layer.GetComponent<GuiSpeziellesLayout>();
        layout.positionierung = GuiSpeziellesLayout.positionierungen.rechts_unten;
        layout.laufrichtung = GuiSpeziellesLayout.laufrichtungen.horizontal;
        layout.VR_doppeltRendern = true;
        layout.skalierung = GuiSpeziellesLayout.skalierungen.verkleinert;
        // One frame lets the changed layout fields take effect before the layer is shown.
        Host.Schritt(Host.Bildzeit);
        Gui.WechsleGuiLayer("AR_Szene");
        Host.Laufe(1);

        // Three 130-wide buttons side by side, scaled 3.2 * 0.6, 30 * 3.2 from the right and bottom
        // edge of each screen half, the second copy 540 to the right.
        Zeichnung[] auto = Host.Zeichnungen.Where(z => z.text == "Auto").ToArray();
        Assert.Equal(2, auto.Length);
        Zeichnung schuh = Gezeichnet("Schuh");
        Assert.Equal(540 - 96, schuh.rect.x + schuh.rect.width, 0.5);
        Assert.Equal(1920 - 96, schuh.rect.y + schuh.rect.height, 0.5);
        Assert.Equal(auto[0].rect.x + 540, auto[1].rect.x, 0.5);
        // Same y for Auto and Haus, with Auto ending left of Haus, shows the buttons run
        // horizontally.
        Assert.Equal(auto[0].rect.y, Gezeichnet("Haus").rect.y);
        Assert.True(auto[0].rect.x + auto[0].rect.width < Gezeichnet("Haus").rect.x);
    }

    [Fact]
    public void GestuftesEinblenden_ElementeErscheinenNacheinanderVonLinks() {
        ImMenu();
        Gui.effektGestuftIntensitaet = 0.1f;
        Gui.WechsleGuiLayer("Quote");
        Host.Schritt(Host.Bildzeit);

        // With intensity 0.1 only the first element has appeared after one frame.
        Assert.Single(Host.Zeichnungen);
        float erstesY = Host.Zeichnungen[0].rect.y;
        Host.Laufe(0.1f);
        Assert.Equal(2, Host.Zeichnungen.Count);
        // The second element is still sliding in from the left, more than 10 short of its final x
        // of 220.
        Assert.True(Host.Zeichnungen[1].rect.x < 220 - 10);
        Host.Laufe(1);
        Assert.Equal(3, Host.Zeichnungen.Count);
        // The first element started more than 10 above its resting place and has since moved down.
        Assert.True(erstesY < Host.Zeichnungen[0].rect.y - 10);
        Assert.Equal(220, Host.Zeichnungen[1].rect.x, 0.01);
    }

    [Fact]
    public void Scrollen_HoeherAlsDerSchirmFolgtDemFingerBisZumRand() {
        Szenen.Starten();
        GameObject lang = new GameObject("Lang");
        lang.transform.parent = GameObject.Find("GuiManager").transform;
        // Twelve lines make the layer taller than the 1920-high screen, so it must scroll.
        for (int i = 0; i < 12; i++) {
            lang.AddComponent<GuiText>().inhaltText = "Zeile " + i;
        }
        Host.Schritt(Host.Bildzeit);
        Gui.WechsleGuiLayer("Lang");
        Host.Laufe(1);
        Assert.Equal(96, Gezeichnet("Zeile 0").rect.y, 0.5);

        Host.Wische(0, 300);
        Host.Laufe(0.2f);
        // A 300 swipe moves the content up by exactly 300.
        Assert.Equal(96 - 300, Gezeichnet("Zeile 0").rect.y, 0.5);

        Host.Wische(0, 5000);
        Host.Laufe(0.2f);
        Zeichnung letzte = Gezeichnet("Zeile 11");
        // A swipe far past the end stops with the last line's bottom 96 above the screen's bottom
        // edge.
        Assert.Equal(1920 - 96, letzte.rect.y + letzte.rect.height, 0.5);

        Host.Wische(0, -9000);
        Host.Laufe(0.2f);
        // A large swipe back stops at the top margin again rather than overshooting.
        Assert.Equal(96, Gezeichnet("Zeile 0").rect.y, 0.5);
    }

    [Fact]
    public void KnopfKlicktWartetUndWechseltDenLayer() {
        ImMenu();
        AudioSource klick = Gui.GetComponent<AudioSource>();
        TippeAuf("Angebot anfragen");

        // The click sound starts at once, but the layer switch waits; after 0.3 s it has happened.
        Assert.True(klick.isPlaying);
        Assert.Equal("LOGO_0", Gui.guiLayer);
        Host.Laufe(0.3f);
        Assert.Equal("Quote", Gui.guiLayer);
    }

    [Fact]
    public void Knopf_FunktionsaufrufOeffnetDieMarkerSeite() {
        ImMenu();
        TextWriter konsole = Console.Out;
        StringWriter ausgabe = new StringWriter();
        // Console output is captured so the OpenURL line can be checked. The finally block
        // restores the console even if the tap throws.
        Console.SetOut(ausgabe);
        try {
            TippeAuf("Marker herunterladen");
            Host.Laufe(0.3f);
        } finally {
            Console.SetOut(konsole);
        }
        Assert.Contains("OpenURL http://marker-download.example/marker.html", ausgabe.ToString());
        // A function-call button leaves the layer unchanged.
        Assert.Equal("LOGO_0", Gui.guiLayer);
    }

    [Fact]
    public void DruckNebenAllenKnoepfenTutNichts() {
        ImMenu();
        // (100, 1800) lies outside every button of the centred column.
        Host.Tippe(100, 1800);
        Host.Laufe(0.5f);

        Assert.Equal("LOGO_0", Gui.guiLayer);
        Assert.False(Gui.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void SzenenwechselMenuInSzeneUndZurueck() {
        ImAR();
        Assert.Equal("AR", Application.loadedLevelName);
        Assert.Equal("AR_Szene", Gui.guiLayer);
        Assert.True(Screen.width > Screen.height);
        Assert.True(Gui.gitter.gitteranimationFertig);
        // Skip(1) leaves out the grid's own Transform, which GetComponentsInChildren returns
        // first. All child cubes are shrunk to x scale 0.
        Assert.All(Gui.gitter.GetComponentsInChildren<Transform>().Skip(1), k => Assert.Equal(0, k.localScale.x));

        // Changing to the already loaded scene still passes through LoadingScreen.
        Gui.WechsleSzene("AR", "AR_Szene");
        Host.Laufe(0.2f);
        Assert.Equal("LoadingScreen", Gui.guiLayer);
        Host.Laufe(2);
        Assert.Equal("AR", Application.loadedLevelName);
        Assert.Equal("AR_Szene", Gui.guiLayer);
        Assert.False(Gui.gitter.optischEingeblendet);

        TippeAuf("Menü");
        Host.Laufe(0.2f);
        Assert.Equal("LoadingScreen", Gui.guiLayer);
        // After 0.2 s the loading screen is shown but the level is still AR. The Menu level
        // follows one second later.
        Assert.Equal("AR", Application.loadedLevelName);
        Host.Laufe(1);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal("LOGO_0", Gui.guiLayer);
        Assert.True(Screen.height > Screen.width);
        Assert.True(Gui.gitter.optischEingeblendet);
        // Returning to Menu leaves exactly one GuiManager.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GuiManager>());
    }

    [Fact]
    public void Ladebildschirm_WaechstNurBeimLadenUndWirdUeberDemGitterSchwarz() {
        ImMenu();
        Transform lade = GameObject.Find("Ladebildschirm").transform;
        Renderer modell = GameObject.Find("Lademodell").renderer;
        Assert.Equal(0, lade.localScale.x, 0.01);
        Assert.Equal(Color.black, modell.material.color);

        Gui.WechsleGuiLayer("LoadingScreen");
        Host.Laufe(1);
        Assert.Equal(1, lade.localScale.x, 0.01);

        Gui.gitter.EinAusblenden(false);
        Host.Laufe(1);
        // Hiding the grid turns the loading model from black to white.
        Assert.Equal(Color.white, modell.material.color);
    }

    [Fact]
    public void EinzelbuttonAmRandUndDoppeltImSplitView() {
        ImAR();
        Zeichnung menu = Gezeichnet("Menü");
        // 20 * 1080 / 600 from the left and top edge, 150 wide and 50 high, scaled likewise.
        Assert.Equal(new Rect(36, 36, 270, 90).ToString(), menu.rect.ToString());

        GameObject vr = new GameObject("AR_Szene");
        vr.AddComponent<GuiSpeziellesLayout>().VR_doppeltRendern = true;
        GuiEinzelbutton knopf = vr.AddComponent<GuiEinzelbutton>();
        knopf.text = "VR";
        knopf.buttonBreite = 100;
        knopf.rechts = true;
        knopf.unten = true;
        knopf.szeneWechseln = "Menu";
        knopf.layerWechseln = "LOGO_0";
        Host.Schritt(Host.Bildzeit);
        // Right and bottom edge of each screen half.
        Assert.Equal(new[] { 960 - 36 - 180f, 1920 - 36 - 180f }, Host.Zeichnungen.Where(z => z.text == "VR").Select(z => z.rect.x).ToArray());
        Assert.Equal(1080 - 36 - 90, Gezeichnet("VR").rect.y);

        // (1820, 1000) falls inside the second copy, which spans x 1704 to 1884 and y 954 to 1044.
        Host.Tippe(1920 - 100, 1080 - 80);
        Host.Laufe(2);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal("LOGO_0", Gui.guiLayer);
    }

    [Fact]
    public void BildschirmknopfGetipptBlendetMitLOGO_0DasGitterEin() {
        Szenen.Starten();
        Host.Laufe(0.5f);
        Assert.Equal("Start", Gui.guiLayer);
        // A tap anywhere on the Start screen switches to LOGO_0 at once, while the grid animation
        // only completes after a second.
        Host.Tippe(900, 100);

        Assert.Equal("LOGO_0", Gui.guiLayer);
        Assert.False(Gui.gitter.gitteranimationFertig);
        Host.Laufe(1);
        Assert.True(Gui.gitter.optischEingeblendet);
        Assert.All(Gui.gitter.GetComponentsInChildren<Transform>().Skip(1), k => Assert.Equal(1, k.localScale.x));
    }

    [Fact]
    public void Bildschirmknopf_AutomatischNachSeinerZeitUndTippenZaehltDannNicht() {
        Szenen.Starten();
        GuiScreenbutton knopf = Finde<GuiScreenbutton>("Start");
        knopf.automaticPress = true;
        knopf.automaticDelay = 2;
        // An empty layer name leaves only the scene change to happen.
        knopf.layerWechseln = "";
        knopf.szeneWechseln = "AR";
        Host.Laufe(1);
        Host.Tippe(500, 500);
        // At 1.5 s the tap has not triggered the button and the 2 s delay has not run out, so the
        // level is still Menu.
        Host.Laufe(0.5f);
        Assert.Equal("Menu", Application.loadedLevelName);

        Host.Laufe(1);
        Assert.Equal("AR", Application.loadedLevelName);
    }

    [Fact]
    public void AngebotsmailGehtAnDenMailserverUndDankeFolgt() {
        int port = FreierPort();
        // aiosmtpd with -n and -l listens on the chosen loopback port and prints each received
        // message to stdout. -u keeps that output unbuffered.
        using (Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + port) { RedirectStandardOutput = true })) {
            try {
                ImMenu();
                Gui.mailScript.port = port;
                TippeAuf("Angebot anfragen");
                Host.Laufe(0.5f);
                // The process started before the menu steps. Waiting here lets Senden find it
                // listening.
                WarteAufServer(port);
                TippeAuf("Senden");
                Host.Laufe(0.5f);

                Assert.Equal("Quote_ThankYou", Gui.guiLayer);
            } finally {
                // Killing the process in finally stops it even when an assertion fails. ReadToEnd
                // then returns everything it printed.
                server.Kill();
            }
            string empfangen = server.StandardOutput.ReadToEnd();
            // Splitting on the marker and skipping the part before the first one counts the
            // messages, which must be exactly one.
            Assert.Single(empfangen.Split("MESSAGE FOLLOWS").Skip(1));
            Assert.Contains("To: angebote@example.org", empfangen);
            // The body is expected Base64-encoded from the message's UTF-8 bytes.
            Assert.Contains(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Gui.mailScript.nachricht)), empfangen);
        }
    }

    [Fact]
    public void Mail_FehlerGebenIhrErgebnisUndKeinenDank() {
        ImMenu();
        Gui.WechsleGuiLayer("Quote");
        MailScript mail = Gui.mailScript;
        mail.port = FreierPort();

        // Nothing listens on the fresh port, so a complete form fails while sending.
        Assert.Equal(SendResult.OTHER, mail.Send());
        mail.absenderMail = "erika@example";
        // An invalid address is reported before any connection is tried; otherwise the result
        // would be OTHER again.
        Assert.Equal(SendResult.INVALID_EMAIL, mail.Send());
        mail.absenderName = "";
        // With both an empty name and the invalid address, the empty-field result is the one
        // returned.
        Assert.Equal(SendResult.FIELDS_EMPTY, mail.Send());
        Host.Laufe(0.2f);
        Assert.Equal("Quote", Gui.guiLayer);
    }

    static int FreierPort() {
        // Port 0 asks the system for any free port. Stopping the listener releases it for the
        // server, which binds it afterwards.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static void WarteAufServer(int port) {
        // Up to 100 attempts 100 ms apart, about 10 s in all. The method returns at the first
        // successful connect, and after the last failure it returns without an error.
        for (int i = 0; i < 100; i++) {
            try {
                using (new TcpClient("127.0.0.1", port)) {
                    return;
                }
            } catch (SocketException) {
                System.Threading.Thread.Sleep(100);
            }
        }
    }
}
