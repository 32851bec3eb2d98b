using System;
using SimpleJSON;
using UnityEngine;

namespace TextLocalization
{
	/// <summary>
	/// Localized texts from Resources/Language/&lt;language&gt;, a flat JSON object of key to text.
	/// Besides display text it holds server-side tunables (buff windows, prices), which callers
	/// detect by a lookup coming back as the key itself.
	/// </summary>
	public static class Language
	{
		public const string DefaultLanguage = "en";

		private static string m_Loaded;
		private static JSONNode m_Texts;

		/// <summary>
		/// The text for key in the current language, or the key itself when there is none.
		/// </summary>
		public static string text(string key)
		{
			string lang = SystemSettings.SettingData.instance.language;
			if (string.IsNullOrEmpty(lang)) { lang = DefaultLanguage; }
			if (m_Loaded != lang)
			{
				// A language without its own file falls back to the default one.
				TextAsset asset = Resources.Load<TextAsset>("Language/" + lang);
				if (asset == null) { asset = Resources.Load<TextAsset>("Language/" + DefaultLanguage); }
				m_Texts = asset == null ? new JSONClass() : JSONNode.Parse(asset.text);
				m_Loaded = lang;
			}
			return key == null || m_Texts[key] == null ? key : (string)m_Texts[key];
		}

		/// <summary>
		/// How long ago time was by the server clock, in its largest whole unit: "3day", "5hour".
		/// </summary>
		public static string timeSince(DateTime time)
		{
			TimeSpan span = ElbeTix.GameServer.ServerTime - time;
			if (span.Days > 0) { return span.Days + text("day"); }
			if (span.Hours > 0) { return span.Hours + text("hour"); }
			return span.Minutes + text("minute");
		}
	}
}
