using UnityEngine;

/// <summary>
/// One pet row of SummonPetField: summons pet m_Number for coins, then levels it, by the step
/// PetForm.m_LvUpxN (1, 10, 100, or as many as the coins pay). A row shows once the pets before
/// it are summoned.
/// </summary>
public class PetItem : MonoBehaviour {

	public int m_Number;

	public UILabel m_NameTxt;
	public UILabel m_LvTxt;
	public UILabel m_DpsTxt;
	public UILabel m_SpendCoinTxt;
	public GameObject m_Btn;
	public UILabel m_BtnTitle;
	/// <summary>
	/// Gain of the purchase; while the pet is dead PxTapGameControl writes its revival countdown here.
	/// </summary>
	public UILabel m_BtnText;

	private bool m_isBtn;

	void Start() {
		UIEventListener.Get(m_Btn).onClick = OnLvUpClick;
	}

	/// <summary>
	/// Levels bought by one press from level i_Lv, and their price; a summon is one level.
	/// </summary>
	int GetBuyLevels(int i_Lv, out double o_Coin) {
		int _step = i_Lv == 0 ? 1 : PetForm.instance.m_LvUpxN;
		bool _max = _step != 1 && _step != 10 && _step != 100;
		int _n = 0;
		o_Coin = 0;
		while (_max ? _n < 10000 : _n < _step) {
			double _next = PetForm.GetSpendCoin(m_Number, i_Lv + _n);
			if (_max && _n > 0 && o_Coin + _next > (double)PXSave.instance.coin)
				break;
			o_Coin += _next;
			_n++;
		}
		return _n;
	}

	public void SetItem(int i_Lv, int i_State, int i_Evolution) {
		if (m_Number > PxTapGameControl.instance.m_PetCount) {
			CloseUI();
			return;
		}
		gameObject.SetActive(true);
		m_NameTxt.text = TextLocalization.Language.text(PetForm.GetName(m_Number));
		m_LvTxt.text = i_Lv.ToString();
		m_DpsTxt.text = ACValue.instance.SetString(i_Lv > 0 ? PetForm.GetDps(m_Number, i_Lv) : 0);

		// A dead pet waits for its revival; its countdown stays in m_BtnText.
		if (i_State == 3) {
			SetBtn(false);
			m_BtnTitle.text = TextLocalization.Language.text("PetDeath");
			m_SpendCoinTxt.text = string.Empty;
			m_isBtn = false;
			return;
		}

		double _coin;
		int _n = GetBuyLevels(i_Lv, out _coin);
		m_SpendCoinTxt.text = ACValue.instance.SetString(_coin);
		bool _can = (double)PXSave.instance.coin >= _coin;
		SetBtn(_can);
		if (!_can) {
			m_BtnTitle.text = TextLocalization.Language.text(i_Lv == 0 ? "summon" : "cohtap103");
			m_BtnText.text = TextLocalization.Language.text("cannotAfford");
		} else if (i_Lv == 0) {
			m_BtnTitle.text = TextLocalization.Language.text("summon");
			m_BtnText.text = "+" + ACValue.instance.SetString(PetForm.GetDps(m_Number, 1)) + " DPS";
		} else {
			m_BtnTitle.text = TextLocalization.Language.text("cohtap103_1").Replace("X", _n.ToString());
			m_BtnText.text = "+" + ACValue.instance.SetString(PetForm.GetDps(m_Number, i_Lv + _n) - PetForm.GetDps(m_Number, i_Lv)) + " DPS";
		}
		m_isBtn = false;
	}

	void SetBtn(bool i_On) {
		m_Btn.GetComponent<UISprite>().color = i_On ? Color.white : Color.gray;
		m_Btn.GetComponent<BoxCollider>().enabled = i_On;
	}

	void OnLvUpClick(GameObject i_go) {
		if (m_isBtn || PetForm.GetPetState(m_Number) == 3)
			return;
		int _lv = PetForm.GetLv(m_Number);
		double _coin;
		int _n = GetBuyLevels(_lv, out _coin);
		if (!PXSave.canAfford(InGameCurrency.coin, _coin)) {
			TextEffect.Notice(TextLocalization.Language.text("cannotAfford"));
			return;
		}
		m_isBtn = true;
		m_Btn.GetComponent<BoxCollider>().enabled = false;
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("LevelUp");

		PXSave.pay(InGameCurrency.coin, _coin);
		PetForm.instance.m_Lv[m_Number] = _lv + _n;
		PxTapGameControl _control = PxTapGameControl.instance;
		if (_lv == 0) {
			// Summon: the pet joins the pasture, and a higher form parks the lower ones.
			_control.m_PetCount++;
			PetForm.instance.m_State[m_Number] = 1;
			PetForm.CheckPetEX();
			PetForm.instance.m_State[m_Number] = GetLearningSkills(_lv + _n);
			_control.m_Pet[m_Number].OpenPet(1);
		} else {
			_control.m_Pet[m_Number].LevelUPEffect();
		}
		_control.UIUpdateNOW();
	}

	/// <summary>
	/// The same purchase as a press, for the tutorial.
	/// </summary>
	public void TeachCkickBtn() {
		OnLvUpClick(m_Btn);
	}

	/// <summary>
	/// The state of a living pet at level i_Lv: 0 not summoned, 2 when a higher form of it is
	/// owned (evolved; the server calls it asleep), else 1.
	/// </summary>
	public int GetLearningSkills(int i_Lv) {
		if (i_Lv <= 0)
			return 0;
		return PetForm.GetEvolution(m_Number) > 0 ? 2 : 1;
	}

	public void CloseUI() {
		gameObject.SetActive(false);
	}
}
