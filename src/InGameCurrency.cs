/// <summary>
/// The currencies. Reward.rewardEnum is cast straight to this, so the order must stay.
/// </summary>
public enum InGameCurrency
{
	coin,
	credit,
	gem,
	tickC,
	tickG,
	TransCrystal,
	Peeling
}
