using UnityEngine;

/// <summary>
/// A reward icon: the item's sprite, its quantity, a tick once collected; holding it names the
/// reward in a tooltip.
/// </summary>
public class CheckinButt : MonoBehaviour {

	public UISprite itemSprite;
	public UILabel qtyLabel;
	public UISprite tick;

	string m_Name;

	/// <summary>
	/// i_Name is the reward's language key.
	/// </summary>
	public void Setup(string i_Name) {
		m_Name = i_Name;
	}

	void OnPress(bool i_Pressed) {
		if (i_Pressed)
			UITooltip.Show(TextLocalization.Language.text(m_Name));
		else
			UITooltip.Hide();
	}
}
