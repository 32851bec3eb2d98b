/*
 * Lists guilds in a scrolling panel that reuses a small pool of GuildListItem rows, and handles
 * search, creation, join requests and the details popup. OnEnable requests the guild list; the
 * first reply builds the row pool, and later replies or searches bind GameServer.GuildSearched to
 * those rows. While scrolling, Update shifts the data window one entry at a time and moves the
 * panel back by one row, so the same rows show different guilds. Creating a guild runs as a chain:
 * local checks, then a coin earn query, then the create request, then a gem charge and a switch to
 * the own-guild view.
 */
using UnityEngine;
using System.Linq;
using ElbeTix;

public class GuildListPanel : MBehaviour
{
	public static GuildListPanel Instance;
	/// <summary>
	/// Gems required to create a guild; the same amount is charged after a successful create.
	/// </summary>
	private int CreateGuildGem = 50;
	
	public GuildListItem button;
	/// <summary>
	/// Size of the row pool, set once by InitButtons. It stays 0 until the first list reply, which
	/// keeps Update from scrolling.
	/// </summary>
	int buttonCount;
	GuildListItem[] buttons;

	public UIPanel myPanel;
	public Transform panelTrans;
	public float rowHeight = 90;
	/// <summary>
	/// Index in GuildSearched shown by buttons[0]. It is also the number of one-row flips currently
	/// applied to the panel.
	/// </summary>
	int start;
	bool buttonInited;
	bool canApply = true;
	bool showRank = true;
	public UIInput search, createName;
	public GameObject createPanel, createButton, backButton, cxlJoinButton;
	public GameObject detailsPanel;
	public UILabel detailsHeader, level, guildMaster, memberCount, weekly, motto;

	void Awake()
	{
		Instance = this;
	}
	
	void Update()
	{
		// The second check overrides the first: createPanel is lifted by 250 only while the touch
		// keyboard is visible.
		if (createName.isSelected)
		{
			createPanel.transform.localPosition = new Vector3(0, 250f, 0);
		}
		else
		{
			createPanel.transform.localPosition = Vector3.zero;
		}
		
		if (TouchScreenKeyboard.visible)
		{
			createPanel.transform.localPosition = new Vector3(0, 250f, 0);
		}
		else
		{
			createPanel.transform.localPosition = Vector3.zero;
		}
		
		if (buttonCount == 0)
		{
			return;
		}
		
		if (start + buttonCount < GameServer.GuildSearched.Length)
		{
			// Once the content has scrolled more than three rows and entries remain beyond the
			// pool, it advances one entry. Below zero, it moves back while start > 0.
			if (panelTrans.localPosition.y > rowHeight * 3)
			{
				flipDown();
			}
		}
		if (start > 0)
		{
			if (panelTrans.localPosition.y < 0)
			{
				flipUp();
			}
		}
	}
	
	void ReloadButtons()
	{
		bool isMember = ElbeTix.GameServer.playerInfo.guildID > 0 && ElbeTix.GameServer.playerInfo.guildRole > 0 && ElbeTix.GameServer.playerInfo.guildRole < 99;
		// Guild ID with role 0 counts as a pending application.
		bool isPendingMember = ElbeTix.GameServer.playerInfo.guildID > 0 && ElbeTix.GameServer.playerInfo.guildRole == 0;
		
		// Create is offered only to players with neither membership nor a pending application, and
		// only more than 24 hours after guildTime.
		createButton.SetActive(!isMember && !isPendingMember && (GameServer.ServerTime - GameServer.playerInfo.guildTime).TotalHours > 24);
		backButton.SetActive(isMember);
		cxlJoinButton.SetActive(isPendingMember);
		GuildControl.Instance.subject.text = TextLocalization.Language.text("22004");
		
	}
	
	void OnEnable()
	{		
		ReloadButtons();
		createPanel.transform.localPosition = Vector3.zero;
		
		Loading.WaitShow();
		GameServer.guildQuery(GuildAction.list, OnListReceived);
	}
	
	void OnListReceived(string error, string message)
	{
		Loading.Hide();
		// Joining is allowed with no guild, or with role 99 once more than 24 hours have passed
		// since guildTime.
		canApply = GameServer.playerInfo.guildID == 0 || (GameServer.playerInfo.guildRole == 99 && (GameServer.ServerTime - GameServer.playerInfo.guildTime).TotalHours >24);
		
		if (!buttonInited)
		{
			InitButtons();
		}
		else
		{
			ResetPosition();
		}
		
		for (int i = 0; i < buttons.Length; i++)
		{	
			if (GameServer.GuildSearched.Length > i)
			{
				buttons[i].Setup(GameServer.GuildSearched[i], canApply, showRank ? 1 + i : 0);
			}
			else
			{
				buttons[i].SetActive(false);
			}
		}
	}
	
	void InitButtons()
	{
		// Enough rows to cover the clip height, plus two spare. For example, a height of 600 with
		// rowHeight 90 gives ceil(6.67) + 2 = 9 rows.
		buttonCount = Mathf.CeilToInt(myPanel.baseClipRegion.w / rowHeight) + 2;
		buttons = new GuildListItem[buttonCount];
		// The scene's template row becomes slot 0. Clones are placed below it, one rowHeight
		// apart.
		buttons[0] = button;
		
		for (int i = 1; i < buttons.Length; i++)
		{	
			buttons[i] = Instantiate(button) as GuildListItem;
			buttons[i].transform.parent = button.transform.parent;
			buttons[i].transform.localScale = button.transform.localScale;
			buttons[i].transform.localPosition = button.transform.localPosition + Vector3.up * rowHeight * (-i);
		}
		
		buttonInited = true;
	}
	
	void ResetPosition()
	{
		// Undoes every flip: each step moves the panel up one row and offsets the clip region
		// back, until start is 0.
		while (start > 0)
		{
			start--;
			panelTrans.localPosition += new Vector3(0f, rowHeight, 0f);
			myPanel.clipOffset -= new Vector2(0f, rowHeight);
		}
	}
	
	void Refresh()
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			// Rows past the list length stay as they are, because they were already hidden when
			// the list was bound.
			if (i < GameServer.GuildSearched.Length)
			{
				if (start + i < GameServer.GuildSearched.Length)
				{
					// Rank numbers count from the list top, so the row at start 2, slot 0 shows
					// "3.".
					buttons[i].Setup(GameServer.GuildSearched[start + i], canApply, showRank ? 1 + start + i : 0);
				}
				else
				{
					buttons[i].SetActive(false);
				}
			}
		}
	}
	
	void flipDown()
	{
		start++;
		Refresh();
		// Moving the panel down one row while shifting the clip offset the other way keeps the
		// visible rows in place as the data advances.
		panelTrans.localPosition -= new Vector3(0f, rowHeight, 0f);
		myPanel.clipOffset += new Vector2(0f, rowHeight);
	}
	
	void flipUp()
	{
		start--;
		Refresh();
		panelTrans.localPosition += new Vector3(0f, rowHeight, 0f);
		myPanel.clipOffset -= new Vector2(0f, rowHeight);
	}
	
	public void OnSearchChange()
	{
		if (search.value.Contains('\n'))
		{
			OnSearchSubmit();
		}
	}
	
	public void OnSearchSubmit()
	{
		// Removes newlines from the search text before it is sent to the server.
		search.value = search.value.Replace("\n", string.Empty);
		Loading.WaitShow();
		GameServer.guildQuery(GuildAction.search, search.value, OnGuildSearched);
	}
	
	void OnGuildSearched(string error, string message)
	{
		Loading.Hide();
		
		// Scrolls back to the top before binding results, because the rows are bound from index 0.
		while (start > 0)
		{
			start--;
			panelTrans.localPosition += new Vector3(0f, rowHeight, 0f);
			myPanel.clipOffset -= new Vector2(0f, rowHeight);
		}
		
		if (error != null)
		{
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].SetActive(false);
			}
			return;
		}
		
		for (int i = 0; i < buttons.Length; i++)
		{
			if (GameServer.GuildSearched.Length > i)
			{
				// Search results are bound without a rank number.
				buttons[i].Setup(GameServer.GuildSearched[i], canApply);
			}
			else
			{
				buttons[i].SetActive(false);
			}
		}
	}
	
	public void OnCreateChange()
	{
		// Guild names are capped at 20 characters.
		if (createName.value.Length > 20)
		{
			createName.value = createName.value.Substring(0, 20);
		}
		if (createName.value.Contains('\n'))
		{
			OnCreateSubmit();
		}
	}
	
	public void OnCreateSubmit()
	{
		createName.value = createName.value.Replace("\n", string.Empty);
		// Checks run in order: reincarnation count, then gem balance, then a non-empty name. An
		// empty name returns before the panel is hidden, so it stays open.
		if (PXSave.instance.ReincarnCount < 1)
		{
			TextEffect.Notice(TextLocalization.Language.text("22005_0"));
		}
		else if (PXSave.instance.gem < CreateGuildGem)
		{
			TextEffect.Notice(TextLocalization.Language.text("cannotAfford"));
		}
		else if (createName.value == string.Empty)
		{
			return;
		}
		else
		{
			Loading.WaitShow();
			// The create request is sent only after this coin earn query succeeds.
			GameServer.statsQuery(new StatsQuery(StatsAction.earn, "coin", 10000), OnGetMoney);
		}
		
		createPanel.SetActive(false);
	}
	
	void OnGetMoney(string err, string message)
	{
		if (err != null)
		{
			Loading.Hide();
			TextEffect.Notice(TextLocalization.Language.text("reportFail"));
			return;
		}
		
		GameServer.guildQuery(GuildAction.create, createName.value, OnGuildCreated);
	}
	
	void OnGuildCreated(string error, string message)
	{
		Loading.Hide();
		if (error != null)
		{
			return;
		}
		
		canApply = false;
		
		// Gems are charged only after the server confirms the guild. The local balance is reduced
		// and the spend is reported to the server, which then updates the UI.
		PXSave.pay(InGameCurrency.gem, CreateGuildGem);
		
		GameServer.statsQuery(new StatsQuery(StatsAction.spend, "gem", CreateGuildGem), PxTapGameControl.instance.UpdateUI);
		
		GuildControl.Instance.GuildList.SetActive(false);
		GuildControl.Instance.MyGuild.SetActive(true);
	}
	
	public void JoinGuild(int guildID)
	{	
		Loading.WaitShow();
		GameServer.guildQuery(GuildAction.join, guildID, OnGuildApplied);
	}
	
	public void CxlJoin()
	{	
		Loading.WaitShow();
		GameServer.guildQuery(GuildAction.cxlJoin, OnCxlJoin);
	}
	
	void OnGuildApplied(string error, string message)
	{
		Loading.Hide();
		if (error != null)
		{
			return;
		}
		
		canApply = false;
		// ReloadButtons re-reads playerInfo to update the create, back and cancel-join buttons.
		// Refresh rebinds the rows so their join buttons follow canApply.
		ReloadButtons();
		Refresh();
	}
	
	void OnCxlJoin(string error, string message)
	{
		Loading.Hide();
		if (error != null)
		{
			return;
		}
		
		canApply = true;
		ReloadButtons();
		Refresh();
	}
	
	public void ShowGuildDetails(Guild guild)
	{
		// The level is derived from the guild's xp. The weekly label shows guild.rank.
		level.text = OtherSkillForm.ExpToLv(OtherSkillForm.FGType.Guild, guild.xp).ToString();
		guildMaster.text = guild.guildMaster.Split('|')[0];
		memberCount.text = guild.memberCount.ToString() + "/36";
		weekly.text = guild.rank.ToString("N0");
		motto.text = guild.motto;
		detailsHeader.text = guild.guildName;

		detailsPanel.SetActive(true);
	}
}
