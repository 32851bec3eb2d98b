/*
 * Scrolls the localized opening story upward, then fades its background out and destroys itself.
 * Start places the text below view and hooks up the skip button. Update raises the panel at
 * m_Speed per second until it passes text height plus 1000 or skip is pressed, then lowers alpha
 * by 0.5 per second.
 */
using UnityEngine;

public class NewAccountStory : MonoBehaviour {

	public UILabel m_Text;

	public UIPanel m_ScrollView;
	public GameObject m_SkipBtn;


	UISprite m_BG;

	bool m_isInit;
	bool m_isSkip;

	float m_Speed = 50f;

	void Start () {
		
		m_Text.text = TextLocalization.Language.text ("Story0501001");
		Vector3 tmp = new Vector3 (0, -(m_Text.height + 500f), 0);
		m_Text.transform.localPosition = tmp;

		m_BG = GetComponent<UISprite> ();

		m_ScrollView.transform.localPosition = Vector3.zero;
		m_ScrollView.clipOffset = Vector4.zero;

		UIEventListener.Get (m_SkipBtn).onClick = OnSkip;

		m_isSkip = false;

		m_isInit = true;
	}

	void Update () {
		if (!m_isInit) {
			return;
		}
		if (m_ScrollView.transform.localPosition.y < m_Text.height + 1000f && !m_isSkip) {
			m_ScrollView.clipOffset -= new Vector2 (0, Time.deltaTime * m_Speed);

			m_ScrollView.transform.localPosition += new Vector3 (0, Time.deltaTime * m_Speed, 0);
		} else {
			float tmp = m_BG.color.a - Time.deltaTime * 0.5f;
			if (tmp > 0) {
				m_BG.SetColor (new Color (1f, 1f, 1f, tmp));
			} else {
				Destroy (gameObject);
			}
		}
	}

	void OnSkip (GameObject go) {
		m_isSkip = true;
	}

	/// <summary>
	/// Holding multiplies the speed by four and releasing divides it by four, restoring the
	/// starting 50.
	/// </summary>
	void OnPress (bool value) {
		if (value) {
			m_Speed = m_Speed * 4;
		} else {
			m_Speed = m_Speed * 0.25f;
		}
	}
}
