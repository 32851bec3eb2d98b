/*
 * Acts as the guild screen root. Each time it is enabled, it shows the own-guild view for members
 * and the guild list view for everyone else.
 */
using UnityEngine;

public class GuildControl : MonoBehaviour
{
	public static GuildControl Instance;
	public GameObject MyGuild, GuildList;
	public UILabel subject;

	void OnDisable()
	{
	}

	void Awake()
	{
		Instance = this;
	}
	
	void OnEnable()
	{
		// Counts as a member only with a guild ID and a role from 1 to 98; role 0 and role 99 both
		// fall through to the list.
		if (ElbeTix.GameServer.playerInfo.guildID > 0 && ElbeTix.GameServer.playerInfo.guildRole > 0 && ElbeTix.GameServer.playerInfo.guildRole < 99)
		{
			MyGuild.SetActive(true);
			GuildList.SetActive(false);
		}
		else
		{
			MyGuild.SetActive(false);
			GuildList.SetActive(true);
		}
	}

}
