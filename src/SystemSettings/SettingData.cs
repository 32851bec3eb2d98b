using UnityEngine;

namespace SystemSettings
{
	/// <summary>
	/// The player's settings. PXSave.Reset sets the defaults and the save carries them.
	/// </summary>
	public class SettingData : MonoBehaviour
	{
		public static SettingData instance;

		public float sfxVolume;
		public float musicVolume;
		public float gameSpeed;
		public float storySpeed;	// seconds a finished story line stays up
		public bool story;			// true skips the stories
		public bool push;			// true turns the offline reminders off
		public bool zoom;			// true keeps the camera from zooming in
		public int shake;			// screen shake: 0 off, 1 weak, 2 strong
		public string language = TextLocalization.Language.DefaultLanguage;

		void Awake()
		{
			instance = this;
		}
	}
}
