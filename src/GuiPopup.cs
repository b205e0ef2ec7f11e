using UnityEngine;

public class GuiPopup : GuiAnzeige {
    public string inhaltText;

    public GuiPopup() {
    }

	protected override void ChildInstanzieren() {
        stil = guimanager.stilLauftext;
        text = inhaltText;
	}
}
