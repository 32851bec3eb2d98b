/*
 * Shows which ranking event is running now and opens the rank panel on click. On enable it turns
 * server time into hours since Monday and tests two day-and-hour windows read from localized text.
 * The first window that matches wins, and the third event is the fallback. The chosen event stays
 * in a field that the click handler reads to decide whether a guild check must pass before the
 * menu switches to rank mode.
 */
using ElbeTix;
using UnityEngine;

public class GotoRank : MonoBehaviour
{

	/// <summary>
	/// Assigned in Start, so OnPress relies on Start having run first.
	/// </summary>
	UISprite mySprite;
	public UILabel m_Txt;
	public HeroReincarn m_RK;
	public GameObject m_CloseObj;
	Item Type;
	static System.Collections.Generic.Dictionary<string, int> qy;

	// Use this for initialization
	void Start()
	{
		mySprite = GetComponent<UISprite>();
		UIEventListener.Get(gameObject).onClick = GoinRank;
	}
	void OnEnable()
	{
		string s = "[005F30FF]無項目[-]";
		// Sunday maps to 0, so on Sunday the hour count below goes negative.
		int mint = StringTimeToIntTime(GameServer.ServerTime.ToString("ddd"));
		// Hours since the start of Monday; Wednesday at 14:00 gives 24 * (3 - 1) + 14 = 62.
		int tint = (24 * (mint - 1)) + int.Parse(GameServer.ServerTime.ToString("HH"));

		// A window matches when the day lies between its start and end days and the hour count is
		// at or after the start hour but strictly before the end hour.
		if (mint >= StringTimeToIntTime(TextLocalization.Language.text("rank01")) &&
			tint >= (24 * (StringTimeToIntTime(TextLocalization.Language.text("rank01")) - 1)) + int.Parse(TextLocalization.Language.text("rank01hour")) &&
			mint <= StringTimeToIntTime(TextLocalization.Language.text("rank01end")) &&
			tint < (24 * (StringTimeToIntTime(TextLocalization.Language.text("rank01end")) - 1)) + int.Parse(TextLocalization.Language.text("rank01hourend")))
		{
			s = "[005F30FF]" + TextLocalization.Language.text("rank01txt") + "[-]";
			Type = Item.Monday;
		}
		else if (mint >= StringTimeToIntTime(TextLocalization.Language.text("rank02")) &&
			tint >= (24 * (StringTimeToIntTime(TextLocalization.Language.text("rank02")) - 1)) + int.Parse(TextLocalization.Language.text("rank02hour")) &&
			mint <= StringTimeToIntTime(TextLocalization.Language.text("rank02end")) &&
			tint < (24 * (StringTimeToIntTime(TextLocalization.Language.text("rank02end")) - 1)) + int.Parse(TextLocalization.Language.text("rank02hourend")))
		{
			s = "[005F30FF]" + TextLocalization.Language.text("rank02txt") + "[-]";
			Type = Item.Wednesday;
		}
		else
		{
			// Neither window matched, so the third event is used rather than showing nothing.
			s = "[005F30FF]" + TextLocalization.Language.text("rank03txt") + "[-]";
			Type = Item.Saturday;
		}
		m_Txt.text = "[000000FF]" + s + "\n\n" + TextLocalization.Language.text("tapinfo0703");
	}
	/// <summary>
	/// Greys the sprite while held; on release it restores white and plays the click sound.
	/// </summary>
	void OnPress(bool pressed)
	{
		if (pressed)
		{
			mySprite.color = Color.gray;
		}
		else
		{
			mySprite.color = Color.white;
			DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		}
	}

	void GoinRank(GameObject go)
	{
		// Only the third event needs guild membership with a role from 1 to 98; anyone else gets a
		// notice and nothing opens.
		if (Type == Item.Saturday)
			if (GameServer.playerInfo.guildID <= 0 || GameServer.playerInfo.guildRole <= 0 || GameServer.playerInfo.guildRole >= 99)
			{
				TextEffect.Notice(TextLocalization.Language.text("Gtxt1"));
				return;
			}
		// Resets the menu to the character skill field with the others closed, flags rank mode,
		// opens the rank panel and hides the close object.
		PxTapGameControl.instance.m_NowMenu = 0;
		PxTapGameControl.instance.m_Clontrol.m_FeaturesPanelUI.SetActive(true);
		PxTapGameControl.instance.m_Clontrol.m_CharacterSkillField.OpenUI();
		PxTapGameControl.instance.m_Clontrol.m_SummonPetField.CloseUI();
		PxTapGameControl.instance.m_Clontrol.m_ArtifactField.CloseUI();
		PxTapGameControl.instance.m_Clontrol.m_OtherItemField.CloseUI();
		PxTapGameControl.instance.m_isRank = 1;
		m_RK.OpenUI(1);
		m_CloseObj.SetActive(false);
	}

	/// <summary>
	/// Unknown text also returns 0, the same as Sunday.
	/// </summary>
	public int StringTimeToIntTime(string txt)
	{
		switch (txt)
		{
			case "Mon":
				return 1;
			case "Tue":
				return 2;
			case "Wed":
				return 3;
			case "Thu":
				return 4;
			case "Fri":
				return 5;
			case "Sat":
				return 6;
			case "Sun":
				return 0;
		}
		return 0;
	}
	enum Item
	{
		Monday,
		Wednesday,
		Saturday
	}
}
