/*
 * Fills one row of the guild list and forwards its join and details buttons to
 * GuildListPanel.Instance.
 */
using UnityEngine;

public class GuildListItem : MBehaviour
{
	public UILabel guildName, guildMaster, score, memberCount, rank;
	public GameObject joinButton;
	
	ElbeTix.Guild guild;
	
	public void Setup(ElbeTix.Guild _guild, bool joinable, int _rank = 0)
	{
		guild = _guild;
		
		guildName.text = guild.guildName;
		guildMaster.text = guild.guildMaster.Split('|')[0];
		// The score label shows guild.rank with thousands separators.
		score.text = guild.rank.ToString("N0");
		// A guild holds at most 36 members, and this limit also decides whether the join button
		// appears.
		memberCount.text = guild.memberCount.ToString() + "/36";
		if (_rank > 0)
		{
			// For example, _rank 3 shows "3." and 0 leaves the label empty.
			rank.text = _rank.ToString() + '.';
		}
		else
		{
			rank.text = string.Empty;
		}
		joinButton.SetActive(joinable && guild.memberCount < 36);
		SetActive(true);
	}
	
	public void ApplytoJoin()
	{
		GuildListPanel.Instance.JoinGuild(guild.guildID);
	}
	
	public void ShowDetails()
	{
		GuildListPanel.Instance.ShowGuildDetails(guild);
	}
}
