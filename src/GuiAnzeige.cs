/*
 * Base for the menu elements used with GuiManager: each element turns its inspector enums into
 * pixel width, height and spacing, fills style, text and image through overridable hooks, and
 * animates a fade-in offset. Start runs EnumsUmwandeln before looking up the GuiManager, so a
 * child's EnumsUmwandelnChild must not use guimanager, while ChildInstanzieren runs afterwards and
 * may. Update calls the child's Loop every frame, then eases effekt toward zero once Effekt has
 * started the staged fade-in.
 */
using UnityEngine;
using System.Collections;

public class GuiAnzeige : MonoBehaviour
{

    protected GuiManager guimanager; //Manager erstellen

    /// <summary>
    /// Used only when abstandDanach is value; Update copies it into abstand every frame, so changes
    /// at runtime take effect.
    /// </summary>
    public float abstandValue;
    /// <summary>
    /// Width presets mapped by EnumsUmwandeln: 200, 300, 130, 30, full screen width and 6 pixels.
    /// </summary>
    public enum breiten { normal, breit, klein, winzig, voll, extraWinzig };
    public breiten groesse = breiten.normal;
    /// <summary>
    /// Spacing after this element: 25, 15, 55, 0, -25, or abstandValue.
    /// </summary>
    public enum abstaende { normal, wenig, extra, kein, negativ, value };
    public abstaende abstandDanach = abstaende.normal;
    /// <summary>
    /// When set, the height equals the width; otherwise it is 50.
    /// </summary>
    public bool quadratisch = false;
    public bool keinEffekt = false;

    public GUIStyle stil
    {
        get;
        set;
        //Style der Gui (Schrift, Farbe, Background)
    }
    public int schriftgroesse
    {
        get;
        set;
        //Schriftgrsse
    }
    public float breite
    {
        get;
        set;
        //Breite der Gui
    }
    public float abstand
    {
        get;
        set;
        //Abstand der Gui zur Gui davor
    }
    public float hoehe
    {
        get;
        set;
        //Höhe der Gui
    }
    public string text
    {
        get;
        set;
        // Text der Angezeigt werden soll
    }
    public Texture bild
    {
        get;
        set;
        // Bild was Angezeigt werden kann (funktioniert fast bei allem)
    }
    public float effekt
    {
        get;
        set;
        // Den Effekt mit hilfe des Faktors ausrechnen
    }
    public bool effektEin
    {
        get;
        set;
        // Die EFekte beim darstellen auf dem Display Ein oder Ausschalten
    }
    public bool gestuftEinblenden
    {
        get;
        set;
        //Die Elemente mit einem Delay zum erscheinen bringen
    }

    //Wiedergaben festlegen
    private void Start()
    {
        EnumsUmwandeln();
        guimanager = GameObject.Find ("GuiManager").GetComponent<GuiManager> (); //finden
        ChildInstanzieren();

        if (keinEffekt)
        {
            effektEin = false;
        }
        else
        {
            effektEin = true;
        }
    }

    private void Update()
    {
        //Virtuelle Loop um in den Childs etwas raufzuschreiben, möglicherweise Wiederholung umsonst
        Loop();

        // effekt starts negative in EffektVerzoegert and shrinks toward zero here; at 60 frames
        // per second the factor is 0.25, so each frame removes a quarter of what remains.
        if (gestuftEinblenden)
        {
            //Scrollt sich mit der Zeit hoch
            effekt = Mathf.Lerp(effekt, 0, Time.deltaTime * 15);
        }

        if (abstandDanach == abstaende.value)
        {
            abstand = abstandValue;
        }
    }

    //Den langweiligen Standartkram verbirgt er dahinter.... muhaha
    protected virtual void Loop()
    {
    }

    protected virtual void ChildInstanzieren()
    {
    }

    protected virtual void EnumsUmwandelnChild()
    {
    }

    public virtual void WerdeGedrueckt()
    {
        ///Wenn man den Button drücktet, passiert etwas
    }

    public void Effekt(float verzoegerung)
    {
        //Coroutine zum Verzögern des Effekts
        StartCoroutine(EffektVerzoegert(verzoegerung));
    }

    /// <summary>
    /// Waits the given delay, then starts the fade-in at minus the manager's effektIntensitaet, so
    /// elements given larger delays start later.
    /// </summary>
    IEnumerator EffektVerzoegert(float verzoegerung)
    {
        yield return new WaitForSeconds(verzoegerung);
        gestuftEinblenden = true;
        effekt = -guimanager.effektIntensitaet;
    }

    //wandelt die Enum in den Wert der GUI um
    private void EnumsUmwandeln()
    {
        // Runs first, so a child can prepare its own fields; the presets below still overwrite
        // breite, hoehe and abstand.
        EnumsUmwandelnChild();

        if (groesse == breiten.normal)
        {
            breite = 200;
        }
        if (groesse == breiten.breit)
        {
            breite = 300;
        }
        if (groesse == breiten.klein)
        {
            breite = 130;
        }
        if (groesse == breiten.winzig)
        {
            breite = 30;
        }
        if (groesse == breiten.voll)
        {
            // Screen.width is read once in Start, so a later resize does not change this width.
            breite = Screen.width;
        }
        if (groesse == breiten.extraWinzig)
        {
            breite = 6;
        }

        if (quadratisch)
        {
            hoehe = breite;
        }
        else
        {
            hoehe = 50;
        }

        if (abstandDanach == abstaende.normal)
        {
            abstand = 25;
        }
        if (abstandDanach == abstaende.wenig)
        {
            abstand = 15;
        }
        if (abstandDanach == abstaende.extra)
        {
            abstand = 55;
        }
        if (abstandDanach == abstaende.kein)
        {
            abstand = 0;
        }
        if (abstandDanach == abstaende.negativ)
        {
            abstand = -25;
        }
        if (abstandDanach == abstaende.value)
        {
            abstand = abstandValue;
        }
    }

}
