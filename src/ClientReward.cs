/// <summary>
/// A mail attachment on the client: a currency (rewardEnum is the InGameCurrency) or an item or
/// pet named by rewardString.
/// </summary>
public struct ClientReward
{
	public RewardType type;
	public int rewardEnum;
	public string rewardString;
	public double amount;

	/// <summary>
	/// Adds a currency reward to the local balance once the server has paid it.
	/// </summary>
	public void collect()
	{
		if (type == RewardType.currency)
		{
			PXSave.earnCurrency((InGameCurrency)rewardEnum, amount);
		}
	}
}
