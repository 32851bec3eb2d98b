// Stand-in for the offerwall SDK's button: the offerwall shows nothing, so no gems ever arrive.
using System;

public class OfferwallButton
{
	static Action<int> m_GemCallback;

	public static void SetGemCallback(Action<int> callback) { m_GemCallback = callback; }
}
