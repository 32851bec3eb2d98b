// Stand-in for the offerwall SDK's button: the offerwall shows nothing, so no gems ever arrive.
using System;

public class OfferwallButton
{
	public static void SetGemCallback(Action<int> callback) { }
}
