/*
 * Hint button hidden whenever GuiManager's getracktAR is true.
 */
using UnityEngine;

public class GuiHinweisTrackTheMarker : GuiEinzelbutton
{

    protected override bool Anzeigebedingungen()
  {
    if (guimanager.getracktAR)
    {
        return false;
    }
    return true;
    }
}
