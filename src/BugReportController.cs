/*
 * Runs a support chat panel. Enabling it locks the input, clears the list and requests the
 * question-and-answer history. The history callback fills the list and unlocks the input. Update
 * raises the panel while the input is selected.
 */
using UnityEngine;
using TextLocalization;
using ElbeTix;

public class BugReportController : MonoBehaviour {

	public UITextList textList;
	public BugReportInput myInput;
	/// <summary>
	/// Set on each enable and cleared by the first send reply, so the auto-reply line appears once
	/// per opening, whether or not that reply carries an error.
	/// </summary>
	private bool firstEnq;

	void Update () {
		// While the input is deselected, the panel returns to zero once the keyboard is hidden;
		// the keyboard check runs last, so its result decides the position.
		if (!myInput.mInput.isSelected) {
			if (!TouchScreenKeyboard.visible)
				transform.localPosition = Vector3.zero;
			return;
		}

		if (myInput.mInput.isSelected)
			transform.localPosition = new Vector3(0, 550f, 0);
		else
			transform.localPosition = Vector3.zero;

		if (TouchScreenKeyboard.visible)
			transform.localPosition = new Vector3(0, 550f, 0);
		else
			transform.localPosition = Vector3.zero;
	}

	void OnEnable () {
		myInput.setActive(false);
		textList.Clear();
		GameServer.getQnA(new ZallaDexProfileCallback(OnQnALoaded));
		firstEnq = true;
		transform.localPosition = Vector3.zero;
	}

	private void OnQnALoaded (string error, string message) {
		// On error nothing is added and the input stays locked.
		if (error == null) {
			textList.Add("[FFAA00]" + Language.text("bugreportGreet") + "[-]");
			// Walks the history from the last index to the first, so the list shows it in reverse
			// array order. Query entries carry the player's name and the others carry the customer
			// service label.
			for (int i = GameServer.QnA.Length-1; i >= 0; i--)
				textList.Add((GameServer.QnA[i].isQuery?PXSave.instance.playerName:Language.text("customerService"))+": "+ GameServer.QnA[i].message);
			myInput.setActive(true);
		}
	}

	public void sendQnA (string msg) {
		GameServer.sendQnA(msg, new ZallaDexProfileCallback(OnQnASent));
	}

	private void OnQnASent (string error, string message) {
		if (firstEnq) {
			textList.Add("[FFAA00]" + Language.text("bugreportAutoReply") + "[-]");
			firstEnq = false;
		}
	}

}
