// Der Start: tut den Teil der Engine mit dem Stand-in aus stubs/. Lädt das Menu, lässt die Bilder mit
// fester Rate laufen und liest Befehle von der Standardeingabe, einen je Zeile:
// tippe X Y | wische DX | warte S | marker an | marker aus | zeige
using System;
using System.Globalization;
using UnityEngine;
using Vuforia;

public static class Programm {

    public static void Main() {
        Szenen.Starten();
        string zeile;
        while ((zeile = Console.ReadLine()) != null) {
            string[] teile = zeile.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (teile.Length == 0) {
                continue;
            }
            if (teile[0] == "tippe") {
                Host.Tippe(Zahl(teile[1]), Zahl(teile[2]));
            } else if (teile[0] == "wische") {
                Host.Wische(Zahl(teile[1]));
            } else if (teile[0] == "warte") {
                Host.Laufe(Zahl(teile[1]));
            } else if (teile[0] == "marker") {
                foreach (TrackableBehaviour marker in UnityEngine.Object.FindObjectsOfType<TrackableBehaviour>()) {
                    marker.StatusSetzen(teile[1] == "an" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
                }
                Host.Schritt(Host.Bildzeit);
            } else if (teile[0] == "zeige") {
                Console.WriteLine("Level: " + Application.loadedLevelName + ", Layer: " + GameObject.Find("GuiManager").GetComponent<GuiManager>().guiLayer + ", Bildschirm " + Screen.width + "x" + Screen.height);
                foreach (Zeichnung zeichnung in Host.Zeichnungen) {
                    Console.WriteLine("  " + zeichnung);
                }
            } else {
                Console.WriteLine("unbekannt: " + zeile);
            }
        }
    }

    static float Zahl(string text) {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
