using UnityEngine;

/// <summary>
/// Shows a soul sheep piece won from a boss: its picture, name and rarity frame. The piece's id is
/// "SOL" + the sheep's three digits + its rarity 1–6; rarities from 4 get the bigger effect.
/// </summary>
public class EquipmentEran : MonoBehaviour {

	static EquipmentEran instance;

	public GameObject m_Panel;
	public UITexture m_Icon;
	public UISprite m_Form;
	public UILabel m_NameTxt;
	public GameObject m_CloseBtn;

	void Awake() {
		instance = this;
	}

	void Start() {
		UIEventListener.Get(m_CloseBtn).onClick = go => m_Panel.SetActive(false);
	}

	public static void ShowEM(string i_SolName) {
		instance.Show(i_SolName);
	}

	void Show(string i_SolName) {
		int _rarity = int.Parse(i_SolName.Substring(6, 1));
		m_Icon.mainTexture = Resources.Load<Texture2D>("SVN_Art_PNG/" + i_SolName.Replace("SOL", "SP").Substring(0, 5));
		m_Form.spriteName = _rarity == 1 ? "Level1" : _rarity <= 3 ? "Level2" : "Level3";
		m_NameTxt.text = TextLocalization.Language.text(i_SolName);
		m_Panel.SetActive(true);
		GFX _effect = ObjectPool.instance.GetObj<GFX>(_rarity >= 4 ? "EMEranS" : "EMEranA");
		if (_effect != null)
			_effect.Setup(m_Icon.transform.position);
	}
}
