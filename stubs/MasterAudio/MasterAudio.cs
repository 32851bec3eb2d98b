// Stand-in for Dark Tonic's MasterAudio: plays nothing, records the sounds asked for.
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
	public static class MasterAudio
	{
		// The sounds asked for since the host last read and cleared it.
		public static List<string> Played = new List<string>();

		public static void PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
		{
			Played.Add(sType);
		}

		public static void StopAllOfSound(string sType) { }
	}
}
