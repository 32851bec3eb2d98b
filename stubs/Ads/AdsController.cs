// Stand-in for the ad SDK wrappers (ZallaDexAds, EleCellAds): an ad counts as watched at once.
namespace ZallaDexAds
{
	public class AdsController
	{
		public static AdsController instance = new AdsController();

		// The rewarded video ends at once and hands back to the reward panel that offered it.
		public void showUnityAd()
		{
			PxTapGameControl.instance.m_RewardPanelUI.Collect();
		}
	}
}

namespace EleCellAds
{
	public static class AdsController
	{
		// An interstitial with nothing to hand back: shown and closed at once.
		public static void BilOsanaShowADS() { }
	}
}
