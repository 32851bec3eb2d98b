using UnityEngine;

/// <summary>
/// Shows the result of a pet strengthening draw: the pet drawn and how often it is strengthened.
/// </summary>
public class PetEary : MonoBehaviour {

	static PetEary instance;

	public GameObject m_Panel;
	public UILabel m_NameTxt;
	public UILabel m_CountTxt;
	public GameObject m_CloseBtn;

	void Awake() {
		instance = this;
	}

	void Start() {
		UIEventListener.Get(m_CloseBtn).onClick = go => m_Panel.SetActive(false);
	}

	/// <summary>
	/// i_Pet is the pet's number, whose strengthen count has just grown.
	/// </summary>
	public static void ShowEnhancement(int i_Pet) {
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Get");
		instance.m_NameTxt.text = TextLocalization.Language.text(PetForm.GetName(i_Pet));
		instance.m_CountTxt.text = "+" + PetForm.instance.m_StrengthenCount[i_Pet];
		instance.m_Panel.SetActive(true);
	}
}
