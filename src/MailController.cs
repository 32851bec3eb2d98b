/*
 * Rebuilds the mail list on each enable. The template becomes row 0, existing rows are reused,
 * missing rows are cloned from the template and surplus rows are destroyed. Every row is then
 * filled from the server mail array.
 */
using UnityEngine;
using ElbeTix;

public class MailController : MonoBehaviour {

	public GameObject buttonTemplate;
	public MailButton[] buttons;
	public UIPanel scrollView;
	public float buttonHeight = 85f;

	public void OnEnable () {
		// With no mail, only the template is hidden and the buttons array keeps its old contents.
		if (GameServer.Mail.Length == 0) {
			buttonTemplate.SetActive(false);
			return;
		}
		MailButton[] temp = new MailButton[GameServer.Mail.Length];
		temp[0] = buttonTemplate.GetComponent<MailButton>();
		Vector3 pos = buttonTemplate.transform.localPosition;
		Transform parent = scrollView.cachedTransform;
		for (int i = 1; i < temp.Length; i++) {
			if (buttons.Length <= i) {
				temp[i] = GameObject.Instantiate(buttonTemplate).GetComponent<MailButton>();
			} else {
				temp[i] = buttons[i];
			}
			Transform thisPos = temp[i].transform;
			thisPos.parent = parent;
			thisPos.localPosition = pos;
			thisPos.localScale = Vector3.one;
			// Rows stack downward from the template: with a height of 85, rows 0, 1 and 2 sit at
			// offsets 0, -85 and -170.
			thisPos.localPosition += new Vector3(0, -buttonHeight*i, 0);
		}
		for (int i = temp.Length; i < buttons.Length; i++) {
			Destroy(buttons[i].gameObject);
		}
		buttons = temp;
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].setup(GameServer.Mail[i].subject, GameServer.Mail[i].isRead, GameServer.Mail[i].isCollected, GameServer.Mail[i].reward.rewardType >= 0, i, GameServer.Mail[i].senderID == 100000001);
		}
	}

}
