using ElbeTix;
using UnityEngine;

/// <summary>
/// The yes/no dialog, optionally with the price of what is asked. The callback gets true for
/// m_YesBtn and false for m_NoBtn. It only asks; paying is up to the caller.
/// </summary>
public class ConfirmationWindow : MonoBehaviour
{
	private static ConfirmationWindow instance;

	public UILabel m_MessageTxt;
	public UILabel m_CostTxt;
	public GameObject m_YesBtn;
	public GameObject m_NoBtn;

	private GenericCallback<bool> m_Callback;

	void Awake()
	{
		instance = this;
		UIEventListener.Get(m_YesBtn).onClick = go => Answer(true);
		UIEventListener.Get(m_NoBtn).onClick = go => Answer(false);
		gameObject.SetActive(false);
	}

	public static void Create(string message, GenericCallback<bool> callback)
	{
		instance.Open(message, null, callback);
	}

	/// <summary>
	/// Coins are shown short (1.23K), other currencies in full, as the mails show them.
	/// </summary>
	public static void Create(string message, ItemCost cost, GenericCallback<bool> callback)
	{
		string amount = cost.currency == InGameCurrency.coin ? ACValue.instance.SetString(cost.amount) : cost.amount.ToString("N0");
		instance.Open(message, amount + " " + TextLocalization.Language.text(cost.currency.ToString()), callback);
	}

	private void Open(string message, string cost, GenericCallback<bool> callback)
	{
		m_MessageTxt.text = message;
		m_CostTxt.text = cost ?? string.Empty;
		m_CostTxt.gameObject.SetActive(cost != null);
		m_Callback = callback;
		gameObject.SetActive(true);
	}

	private void Answer(bool yes)
	{
		GenericCallback<bool> callback = m_Callback;
		m_Callback = null;
		gameObject.SetActive(false);
		if (callback != null) { callback(yes); }
	}
}
