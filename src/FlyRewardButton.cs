/*
 * Passes clicks to m_Reward unless PxTapGameControl.m_isEditEM is set.
 */
using UnityEngine;

public class FlyRewardButton : MonoBehaviour
{
	public FlyReward m_Reward;

	public void OnMouseDown()
	{
		if (!PxTapGameControl.instance.m_isEditEM)
		{
			m_Reward.OnOpenReward();
		}
	}
}
