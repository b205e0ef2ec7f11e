/*
 * Menu button built on GuiAnzeige. On a press it notifies GuiManager, waits its own delay plus the
 * manager's general button delay, then either sends mail or calls the method named in
 * funktionsaufruf on this object and switches scene or GUI layer. The model methods choose which
 * one of the ARManager's car, house and shoe objects is active.
 */
using UnityEngine;
using System.Collections;

public class GuiButton : GuiAnzeige
{
    public string layerWechseln;
    public string szeneWechseln;

    public string inhaltText;
    public Texture inhaltBild;

    public float verzoegerung;

    /// <summary>
    /// Name of a method called with SendMessage after the delay, such as ModellAuto or
    /// OpenDownload; SendMail is handled separately.
    /// </summary>
    public string funktionsaufruf;

    public bool stilWeiss = false;

    public bool anpassenBildgroesse;

    protected override void ChildInstanzieren()
    {
        stil = guimanager.stilButton;
        if (stilWeiss)
        {
            stil = guimanager.stilButtonWeiss;
        }

        text = inhaltText;
        bild = inhaltBild;
        // An image replaces the button style with the plain text style; with anpassenBildgroesse
        // the height keeps the image's aspect ratio, e.g. a 400 by 100 image at width 200 gets
        // height 50.
        if (bild)
        {
            stil = guimanager.stilLauftext;
            if (anpassenBildgroesse)
            {
                hoehe = (float)bild.height / (float)bild.width * breite;
            }

        }
        schriftgroesse = 22;

        VRInit();
    }

    /// <summary>
    /// Hook called at the end of ChildInstanzieren, so subclasses can adjust the finished setup.
    /// </summary>
    protected virtual void VRInit()
    {
    }

    protected override void Loop()
    {
        LoopChild();
    }

    protected virtual void LoopChild()
    {
    }

    public override void WerdeGedrueckt()
    {
        //Sounds und Sonstiges regeln

        guimanager.ButtonGedrueckt();
        StartCoroutine(GedruecktVerzoegerung());
    }

    IEnumerator GedruecktVerzoegerung()
    {
        yield return new WaitForSeconds(verzoegerung + guimanager.allgeimeineButtonVerzoegerung);
        if (funktionsaufruf.Length > 0 && funktionsaufruf == "SendMail")
        {
            SendMail();
        }
        else
        {
            GedruecktBedingungenErfuellt();
        }
    }

    void GedruecktBedingungenErfuellt()
    {
        if (funktionsaufruf.Length > 0)
        {
            SendMessage(funktionsaufruf);
        }

        // A scene change takes the layer along and wins over a plain layer change.
        if (szeneWechseln.Length > 0)
        {
            guimanager.WechsleSzene(szeneWechseln, layerWechseln);
        }
        else if (layerWechseln.Length > 0)
        {
            guimanager.WechsleGuiLayer(layerWechseln);
        }
    }

    void ModellAuto()
    {
        GameObject.Find("ARManager").GetComponent<ARManager>().auto.SetActive(true);
        GameObject.Find("ARManager").GetComponent<ARManager>().haus.SetActive(false);
        GameObject.Find("ARManager").GetComponent<ARManager>().schuh.SetActive(false);
        // After the car is activated, Aufbereiten is called on its AutoExplosion child component.
        GameObject.Find("ARManager").GetComponent<ARManager>().auto.GetComponentInChildren<AutoExplosion>().Aufbereiten();
    }

    void ModellHaus()
    {
        GameObject.Find("ARManager").GetComponent<ARManager>().auto.SetActive(false);
        GameObject.Find("ARManager").GetComponent<ARManager>().haus.SetActive(true);
        GameObject.Find("ARManager").GetComponent<ARManager>().schuh.SetActive(false);
    }

    void ModellSchuh()
    {
        GameObject.Find("ARManager").GetComponent<ARManager>().auto.SetActive(false);
        GameObject.Find("ARManager").GetComponent<ARManager>().haus.SetActive(false);
        GameObject.Find("ARManager").GetComponent<ARManager>().schuh.SetActive(true);
    }
    //Mail senden doch nicht hier drin
    void SendMail()
    {
        if (guimanager.mailScript)
        {
            guimanager.mailScript.Send();
        }
    }

    void OpenDownload()
    {
        Application.OpenURL("http://marker-download.example/marker.html");
    }
    
}
