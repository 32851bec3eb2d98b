using UnityEngine;
using System.Collections;

/// <summary>
/// Tells which pets the boss killed in the last fight; a click on the close button hides it.
/// </summary>
public class PetDeath : MonoBehaviour {

	public UILabel m_Title;
	/// <summary>
	/// One row per killed pet; rows past the count are hidden.
	/// </summary>
	public UILabel[] m_PetName;
	public GameObject m_CloseBtn;

	void Start() {
		UIEventListener.Get(m_CloseBtn).onClick = Close;
	}

	/// <summary>
	/// i_List holds the boss's name first, then the numbers of the killed pets; i_Count is its
	/// length.
	/// </summary>
	public void OpenUI(int i_Count, ArrayList i_List) {
		m_Title.text = TextLocalization.Language.text(i_List[0].ToString().Replace("(Clone)", string.Empty));
		for (int i = 0; i < m_PetName.Length; i++) {
			m_PetName[i].gameObject.SetActive(i + 1 < i_Count);
			if (i + 1 < i_Count)
				m_PetName[i].text = TextLocalization.Language.text(PetForm.GetName((int)i_List[i + 1]));
		}
		gameObject.SetActive(true);
	}

	void Close(GameObject i_go) {
		gameObject.SetActive(false);
	}
}
