/*
 * GuiEinzelbutton whose display condition always holds, so only the layer match decides whether it
 * is shown.
 */
using UnityEngine;

public class GuiHinweisAufnahmefunktionDeaktiviert : GuiEinzelbutton {

	protected override bool Anzeigebedingungen()
    {
        return true;
    }

}
