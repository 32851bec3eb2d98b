/*
 * Shows one row of the mail list. setup fills the labels and stores the mail index. A press
 * released without a drag in between plays a click, hides the unread marker and opens that mail in
 * the panel.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class MailButton : MonoBehaviour {
	public UILabel subjectLabel;
	public UILabel readLabel;
	public UISprite collectSprite;

	public GameObject parentPanel;
	public MailPanel mailPanel;

	int mailIndex;
	private bool ispressing = false;
	private UISprite mySprite;

	void Start () {
		mySprite = GetComponent<UISprite>();
	}

	public void setup(string subject, bool isRead, bool isCollect, bool isType, int idx, bool isZalladex = false) {
		// Subjects over 12 characters are cut to 10 plus an ellipsis, so a 15-character subject
		// shows 13 characters. Subjects of 11 or 12 characters show in full.
		if (subject.Length > 12)
			subjectLabel.text = subject.Substring(0,10) + "...";
		else
			subjectLabel.text = subject;

		subjectLabel.color = isZalladex ? Color.yellow : Color.white;
		readLabel.SetActive(!isRead);
		if(isType)
			collectSprite.SetActive(!isCollect);
		else
			collectSprite.SetActive(false);
		mailIndex = idx;

		gameObject.SetActive(true);
	}

	/// <summary>
	/// Dragging cancels the pending press, so scrolling the list does not open a mail.
	/// </summary>
	void OnDrag() {
		if (ispressing) {
			mySprite.color = Color.white;
		}
		ispressing = false;
	}

	void OnPress(bool pressed) {
		if (pressed) {
			mySprite.color = Color.grey;
			ispressing = true;
		} else {
			mySprite.color = Color.white;
			if (ispressing) {
				MasterAudio.PlaySoundAndForget("Click");
				readLabel.SetActive(false);
				mailPanel.setup(mailIndex);
			}
			ispressing = false;
		}
	}

}
