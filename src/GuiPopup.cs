/*
 * Popup element using the body text style and its inhaltText.
 */
using UnityEngine;

public class GuiPopup : GuiAnzeige {
    public string inhaltText;

	protected override void ChildInstanzieren() {
        stil = guimanager.stilLauftext;
        text = inhaltText;
	}
}
