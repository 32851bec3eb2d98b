/// <summary>
/// Kinds of Reward.rewardType; below 0 means no reward.
/// </summary>
public enum RewardType
{
	currency,
	item,
	pet
}
