using UnityEngine;

/// <summary>
/// A tab of a group: pressing it shows its panel and hides the other tabs' panels.
/// </summary>
public class ButtonRadioSwitchPanel : MonoBehaviour {

	public GameObject m_Panel;
	/// <summary>
	/// Every tab of the group, this one too.
	/// </summary>
	public ButtonRadioSwitchPanel[] m_Group;

	public void OnPress(bool i_Pressed) {
		if (!i_Pressed)
			return;
		foreach (ButtonRadioSwitchPanel _tab in m_Group) {
			_tab.m_Panel.SetActive(_tab == this);
		}
	}
}
