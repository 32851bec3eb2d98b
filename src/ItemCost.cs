/// <summary>
/// An amount of one currency, as a price for PXSave.canAfford, PXSave.pay and ConfirmationWindow.
/// </summary>
public struct ItemCost
{
	public InGameCurrency currency;
	public double amount;

	public ItemCost(InGameCurrency currency, double amount)
	{
		this.currency = currency;
		this.amount = amount;
	}
}
