/*
 * Submit handler for the support chat field. It is gated by setActive, which the controller turns
 * off on enable and back on once the history loads.
 */
using UnityEngine;
using TextLocalization;

public class BugReportInput : MBehaviour {

	public BugReportController myController;
	public UITextList textList;
	public UIInput mInput;
	private bool activated;

	void Start () {
		mInput.label.maxLineCount = 1;
	}

	public void setActive (bool on) {
		activated = on;
		collider.enabled = on;
	}

	public void OnSubmit () {
		if (!activated)
			return;
		if (textList != null) {
			// Markup symbols are stripped before sending, and deselecting afterwards lets the
			// controller lower the panel.
			string text = NGUIText.StripSymbols(mInput.value);
			if (!string.IsNullOrEmpty(text)) {
				myController.sendQnA(text);
				textList.Add(PXSave.instance.playerName+": "+ text);
				mInput.value = string.Empty;
				mInput.isSelected = false;
			}
		}
	}
}
