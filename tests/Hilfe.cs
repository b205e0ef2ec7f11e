/*
 * Helpers shared by the tests: they find GUI text that Host recorded as drawn, tap the centre of a
 * drawn element by its label, and walk from scene start through the menu into AR with fixed waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's world is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Hilfe {
    public static GuiManager Gui { get { return GameObject.Find("GuiManager").GetComponent<GuiManager>(); } }

    public static Zeichnung Gezeichnet(string text) {
        return Host.Zeichnungen.FirstOrDefault(z => z.text == text);
    }

    /// <summary>
    /// If the label was not drawn, Gezeichnet returns null and reading rect throws.
    /// </summary>
    public static void TippeAuf(string text) {
        Rect feld = Gezeichnet(text).rect;
        Host.Tippe(feld.x + feld.width / 2, feld.y + feld.height / 2);
    }

    public static void ImMenu() {
        Szenen.Starten();
        Host.Laufe(0.5f);
        TippeAuf("Tippen zum Starten");
        Host.Laufe(1);
    }

    public static void ImAR() {
        ImMenu();
        TippeAuf("AR starten");
        Host.Laufe(3);
    }

    public static T Finde<T>(string name) where T : Component {
        return GameObject.Find(name).GetComponent<T>();
    }
}
