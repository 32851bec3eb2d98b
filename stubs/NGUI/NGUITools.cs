// Stand-in for NGUI's NGUITools: only the helpers the game calls.
using UnityEngine;

public static class NGUITools
{
	public static bool GetActive(Behaviour mb)
	{
		return mb && mb.enabled && mb.gameObject.activeInHierarchy;
	}
}
