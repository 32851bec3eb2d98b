// Stand-in for the game's online server API: the data types, enums and callbacks of ElbeTix.GameServer.
using System;

namespace ElbeTix {

public delegate void ZallaDexProfileCallback(string error, string message);
public delegate void ZallaDexProfileDailyBossCallback();
public delegate void GenericCallback<T>(T value);

// Wraps a callback of the same shape, so a query taking ZallaDexProfileCallback accepts both.
public sealed class EleCellProfileCallback {
	readonly ZallaDexProfileCallback m_Call;
	public EleCellProfileCallback(ZallaDexProfileCallback call) { m_Call = call; }
	public static implicit operator ZallaDexProfileCallback(EleCellProfileCallback c) { return c.m_Call; }
}

public enum PetAction { liveDeadPet }
// The same numbers as PetForm's pet states.
public enum PetStatus { alive = 1, sleep = 2, dead = 3 }
public enum StatsAction { earn, spend, set }
public enum ItemAction { buy, use, draw }
public enum WeeklyBossAction { draw, cpup }
public enum GuildAction { list, search, create, join, cxlJoin, memberList, accept, reject, kick }
public enum FriendAction { add }
public enum MailAction { SetRead, Delete, CollectAttachment }
public enum ChatChannel { Guild }
// Named by BuildQuery and AlchemyQuery; the game uses no value of them.
public enum BuildAction { }
public enum AlchemyAction { }

public class PlayerInfo {
	public int id;
	public string pid, pass, nick, fbID, googleID;
	// guildRole: 0 applicant, 1 master, 2 officer, 3 member, 99 left (guildTime is then the leave time).
	public int guildID, guildRole;
	public DateTime guildTime;
	public int checkinTotal;
	public bool canCheckin;
}

public class MailData {
	public int mid, senderID;
	public string sender, subject, message, date, url;
	public Reward reward;
	public bool isRead, isCollected;
}

public class GuildMember {
	public int id, role, toplevel, score;
	public string nick;
	public DateTime loginTime;
}

public class Guild {
	public int guildID, memberCount, rank, xp;
	public string guildName = string.Empty, guildMaster = string.Empty, motto = string.Empty;
	public GuildMember[] members = new GuildMember[0];
}

public class Friend {
	public int id;
	// 0 while the request is pending.
	public int friendship;
}

public class QnAEntry {
	public bool isQuery;
	public string message;
}

public class ExchangeRate {
	public string from, to, remarks, readme;
	public int pay, receive;
}

public class PetInfo {
	public string type;
	public int level, rank, status;
	public DateTime cooldown1;
}

public class BuildInfo {
	public DateTime cooldown;
}

}
