// Stand-in for the game's online server (ElbeTix.GameServer): the queries, each answering through the caller's callback.
using System;
using System.Linq;
using SimpleJSON;

namespace ElbeTix {

public static partial class GameServer {
	const string NoSignIn = "sign-in service not available";
	const int RoleApplicant = 0, RoleMaster = 1, RoleOfficer = 2, RoleMember = 3, RoleLeft = 99;
	const int GuildSize = 36, PetKinds = 33;
	static readonly Random s_Random = new Random();

	public static void LoadServerTime(ZallaDexProfileCallback callback) {
		callback(null, ServerTime.ToString(TimeFormat, Inv));
	}

	// The server is in-process, so the connection is always there.
	public static void Internetconnection(ZallaDexProfileDailyBossCallback callback) {
		callback();
	}

	#region Stats, items, achievements
	public static void statsQuery(StatsQuery query, ZallaDexProfileCallback callback) {
		JSONNode stat = State["stats"][query.field];
		double now = stat.AsDouble;
		if (query.action == StatsAction.spend && now < query.value) {
			callback("not enough " + query.field, null);
			return;
		}
		stat.AsDouble = query.action == StatsAction.set ? query.value
			: query.action == StatsAction.earn ? now + query.value : now - query.value;
		Changed();
		callback(null, (string)playerStats[query.field]);
	}

	public static void itemQuery(ItemQuery query, ZallaDexProfileCallback callback) {
		int have = ItemList[query.field].AsInt;
		if (query.action == ItemAction.use && have < query.value) {
			callback("not enough " + query.field, null);
			return;
		}
		if (query.action != ItemAction.draw) {
			ItemList[query.field].AsInt = query.action == ItemAction.buy ? have + query.value : have - query.value;
			Changed();
			callback(null, (string)ItemList[query.field]);
			return;
		}
		// A draw uses up the item it is given, if held, and hands out that many pet strengthenings.
		if (have > 0) { ItemList[query.field].AsInt = Math.Max(0, have - query.value); }
		JSONArray drawn = new JSONArray();
		for (int i = 0; i < query.value; i++) {
			string pet = "PT" + (s_Random.Next(PetKinds) + 1).ToString("000");
			ItemList[pet].AsInt = ItemList[pet].AsInt + 1;
			JSONClass one = new JSONClass();
			one["result"] = pet;
			drawn.Add(one);
		}
		JSONClass message = new JSONClass();
		message["result"] = drawn;
		Changed();
		// The pet strengthening loop waits for the answer on a later frame.
		NextFrame(() => callback(null, message.ToString()));
	}

	public static void achieveQuery(ZallaDexProfileCallback callback) {
		callback(null, Achieve.ToString());
	}

	public static void dailyDoneQuery(ZallaDexProfileCallback callback) {
		callback(null, DailyDone.ToString());
	}

	// Plain fields are stats; a mission block sets its lifetime and daily counters ("inc" adds, "cmp" only raises).
	public static void reportBattle(JSONClass result, Action<string, JSONClass> callback) {
		for (int i = 0; i < result.Count; i++) {
			string key = result.getKeyAt(i);
			JSONNode v = result[i];
			// An entered ranking event (pstate 1) stays entered against a reported 0 until a login outside its window.
			if (key == "pstate" && v.AsInt == 1) { State["rankWindow"] = EventWindow(ServerTime); }
			if (key == "pstate" && v.AsInt == 0 && playerStats[key].AsInt == 1) { continue; }
			if (!(v is JSONClass)) {
				playerStats[key] = JSON.Parse(v.ToString());
				continue;
			}
			if (v["achieve"] != null) { Record(Achieve, key, v["dataValueAchieve"].AsDouble, v); }
			if (v["dailyDone"] != null) { Record(DailyDone, key, v["dataValueDaily"].AsDouble, v); }
		}
		Changed();
		callback(null, playerStats);
	}

	// The stand-in's ranking event windows, as the game's language table times them: from Monday, Wednesday and Saturday 8:00.
	static string EventWindow(DateTime time) {
		DateTime start = time.Date.AddHours(time.Hour < 8 ? -16 : 8);
		while (start.DayOfWeek != DayOfWeek.Monday && start.DayOfWeek != DayOfWeek.Wednesday && start.DayOfWeek != DayOfWeek.Saturday) {
			start = start.AddDays(-1);
		}
		return start.ToString(TimeFormat, Inv);
	}

	static void Record(JSONClass counters, string key, double value, JSONNode block) {
		double old = counters[key].AsDouble;
		counters[key].AsDouble = block["inc"].AsBool ? old + value : block["cmp"].AsBool ? Math.Max(old, value) : value;
	}

	// Purchases need a verified receipt, and the billing stand-in pays nothing.
	public static void reportBattleIAP(JSONClass result, Action<string, JSONClass> callback) {
		callback("receipt not verified", null);
	}

	public static void trophyQuery(string name, ZallaDexProfileCallback callback) {
		Collect("trophies", name, i => Trophy[i].achieved, callback);
	}

	public static void dailyQuery(string name, ZallaDexProfileCallback callback) {
		Collect("dailies", name, i => Daily[i].achieved, callback);
	}

	static void Collect(string key, string name, Func<int, bool> achieved, ZallaDexProfileCallback callback) {
		JSONArray list = Arr(key);
		int i = IndexOf(list, "name", name);
		string error = i < 0 ? "no such mission" : list[i]["collected"].AsBool ? "already collected"
			: !achieved(i) ? "not achieved" : null;
		if (error != null) {
			callback(error, null);
			return;
		}
		list[i]["collected"].AsBool = true;
		Pay(ToReward(list[i]["reward"]));
		Changed();
		callback(null, name);
	}

	public static void currencyExchangeTap(string from, string to, int pay, string remarks, string readme, Action<string, JSONClass> callback) {
		ExchangeRate rate = ExchangeRate.FirstOrDefault(e => e.from == from && e.to == to && e.remarks == remarks);
		if (rate == null || playerStats[from].AsDouble < rate.pay) {
			callback(rate == null ? "no such offer" : "not enough " + from, null);
			return;
		}
		playerStats[from].AsDouble = playerStats[from].AsDouble - rate.pay;
		JSONClass message = new JSONClass();
		// A box holds receive pieces, drawn from the equipment catalogue.
		if (to.EndsWith("Box")) {
			message["wpInfo"] = DrawPieces(rate.receive);
		} else {
			JSONNode got = Enum.IsDefined(typeof(InGameCurrency), to) ? playerStats[to] : ItemList[to];
			got.AsInt = got.AsInt + rate.receive;
		}
		// Equipment counts by rarity (readme NormalWP, RareWP, LegendWP) and the daily buy counts.
		if (rate.readme.EndsWith("WP")) { playerStats[rate.readme].AsInt = playerStats[rate.readme].AsInt + rate.receive; }
		DailyDone[rate.readme + "BuyLimit"].AsInt = DailyDone[rate.readme + "BuyLimit"].AsInt + 1;
		Changed();
		message["to"] = to;
		message["receive"].AsInt = rate.receive;
		callback(null, message);
	}

	// The stand-in's box draw: pieces at random from the catalogue the game ships (rarity 1 to 3), each
	// added to the items and to its rarity's count, answered as toCur and readme.
	static JSONArray DrawPieces(int count) {
		string[] rarity = { null, "NormalWP", "RareWP", "LegendWP" };
		JSONNode[] rows = Items(JSON.Parse(((UnityEngine.TextAsset)UnityEngine.Resources.Load("Config/EquipmentForm")).text)["EMData"]).Where(r => r[3].AsInt > 0).ToArray();
		JSONArray drawn = new JSONArray();
		for (int i = 0; i < count; i++) {
			JSONNode row = rows[s_Random.Next(rows.Length)];
			string piece = row[1], readme = rarity[row[3].AsInt];
			ItemList[piece].AsInt = ItemList[piece].AsInt + 1;
			playerStats[readme].AsInt = playerStats[readme].AsInt + 1;
			JSONClass one = new JSONClass();
			one["toCur"] = piece;
			one["readme"] = readme;
			drawn.Add(one);
		}
		return drawn;
	}

	// The ad counts as watched: 1 to 10 gems.
	public static void adGetGem(Action<string, JSONClass> callback) {
		int gems = s_Random.Next(1, 11);
		playerStats["gem"].AsDouble = playerStats["gem"].AsDouble + gems;
		Changed();
		JSONClass message = new JSONClass();
		message["getGem"].AsInt = gems;
		callback(null, message);
	}

	public static void petQuery(PetQuery query, ZallaDexProfileCallback callback) {
		JSONArray pets = Arr("pets");
		int i = IndexOf(pets, "type", query.type);
		if (i < 0) {
			JSONClass pet = new JSONClass();
			pet["type"] = query.type;
			pets.Add(pet);
			i = pets.Count - 1;
		}
		pets[i]["status"].AsInt = query.status;
		pets[i]["cooldown1"] = query.cooldown1;
		Changed();
		callback(null, query.type);
	}

	// Draw: the challenge points spent turn into experience, and a killed boss gives its soul sheep.
	// Cpup: the points are filled up again. Each answer lists the bosses of the kind asked about (an
	// "AB…" field or an activity boss: the activity bosses), a boss whose HP item is used up at full HP again.
	public static void weeklyBossQuery(WeeklyBossQuery query, ZallaDexProfileCallback callback) {
		JSONClass cp = Obj("weeklyBoss");
		JSONClass info = new JSONClass();
		string kind = query.field != null && (query.field.StartsWith("AB") || Items(Obj("bosses")["AB"]).Any(b => (string)b["bossName"] == query.field)) ? "AB" : "WB";
		JSONNode bosses = Obj("bosses")[kind];
		string[] ranks = { "N", "R", "SR", "SSR", "UR", "LG" };
		for (int i = 0; i < bosses.Count; i++) {
			JSONNode hp = ItemList[kind + ranks[i] + "HP"];
			if (hp.AsInt <= 0) { hp.AsInt = bosses[i]["bossHP"].AsInt; }
		}
		info["wbInfo"] = JSON.Parse(bosses.ToString());
		if (query.action == WeeklyBossAction.cpup) {
			cp["cp"].AsInt = cp["cpmax"].AsInt;
		} else {
			cp["cp"].AsInt = Math.Max(0, cp["cp"].AsInt - query.value);
			cp["cpxp"].AsInt = cp["cpxp"].AsInt + query.value;
			while (cp["cpxp"].AsInt >= cp["cpnext"].AsInt && cp["cpnext"].AsInt > 0) {
				cp["cpxp"].AsInt = cp["cpxp"].AsInt - cp["cpnext"].AsInt;
				cp["cpmax"].AsInt = cp["cpmax"].AsInt + 1;
			}
			JSONArray reward = new JSONArray();
			if (query.field != "WBnull" && query.field != "ABnull") {
				string sol = query.field.Replace("SP", "SOL");
				ItemList[sol].AsInt = ItemList[sol].AsInt + 1;
				JSONClass got = new JSONClass();
				got["type"].AsInt = 1;
				got["qty"].AsInt = 1;
				got["result"] = sol;
				reward.Add(got);
			}
			info["reward"] = reward;
		}
		info["cpInfo"] = JSON.Parse(cp.ToString());
		Changed();
		callback(null, "{\"info\":" + info.ToString() + "}");
	}
	#endregion

	#region Mail, friends, customer service, saves
	public static void getMail(ZallaDexProfileCallback callback) {
		callback(null, Mail.Length.ToString());
	}

	public static void updateMail(int mid, MailAction action, ZallaDexProfileCallback callback) {
		JSONArray mails = Arr("mails");
		int i = IndexOf(mails, "mid", mid.ToString(Inv));
		if (i < 0) {
			callback("no such mail", null);
			return;
		}
		JSONNode mail = mails[i];
		if (action == MailAction.SetRead) {
			mail["isRead"].AsBool = true;
		} else if (action == MailAction.Delete) {
			mails.Remove(i);
		} else {
			Reward reward = ToReward(mail["reward"]);
			if (reward.rewardType < 0 || mail["isCollected"].AsBool) {
				callback("nothing to collect", null);
				return;
			}
			Pay(reward);
			mail["isCollected"].AsBool = true;
			mail["isRead"].AsBool = true;
		}
		Changed();
		callback(null, mid.ToString(Inv));
	}

	public static void friendQuery(FriendAction action, string id, ZallaDexProfileCallback callback) {
		int friend;
		if (!int.TryParse(id, out friend) || friend == playerInfo.id || FriendList.Any(f => f.id == friend)) {
			callback("cannot add " + id, null);
			return;
		}
		JSONClass entry = new JSONClass();
		entry["id"].AsInt = friend;
		entry["friendship"].AsInt = 0;
		Arr("friends").Add(entry);
		Changed();
		callback(null, id);
	}

	public static void getQnA(ZallaDexProfileCallback callback) {
		callback(null, QnA.Length.ToString());
	}

	// The question, then the service's automatic reply, stamped a second after it.
	public static void sendQnA(string message, ZallaDexProfileCallback callback) {
		DateTime now = ServerTime;
		foreach (bool query in new[] { true, false }) {
			JSONClass entry = new JSONClass();
			entry["isQuery"].AsBool = query;
			entry["message"] = query ? message : Str(State["qnaAutoReply"]);
			entry["date"] = (query ? now : now.AddSeconds(1)).ToString(TimeFormat, Inv);
			Arr("qna").Add(entry);
		}
		Changed();
		// Answered on a later frame, as over the network: the client echoes the question first.
		NextFrame(() => callback(null, message));
	}

	// The previous save is kept for DownLoadOldSave. An in-process server has no upload limit to skip.
	public static void uploadSave(string data, ZallaDexProfileCallback callback, bool mustSave) {
		if (data != (string)State["save"]) {
			State["oldSave"] = Str(State["save"]);
			State["save"] = data;
			Save();
		}
		callback(null, "saved");
	}

	// With no save yet the answer is an error with an empty object, which starts a fresh save.
	public static void downloadSave(ZallaDexProfileCallback callback) {
		SendSave("save", callback);
	}

	public static void DownLoadOldSave(ZallaDexProfileCallback callback) {
		SendSave("oldSave", callback);
	}

	static void SendSave(string key, ZallaDexProfileCallback callback) {
		string data = Str(State[key]);
		if (data.Length == 0) {
			callback("no save", "{}");
		} else {
			callback(null, data);
		}
	}

	public static void changeNick(string nick, ZallaDexProfileCallback callback) {
		if (string.IsNullOrEmpty(nick)) {
			callback("empty nick", null);
			return;
		}
		State["player"]["nick"] = nick;
		foreach (JSONNode g in Arr("guilds")) {
			foreach (JSONNode m in Items(g["members"])) {
				if (m["id"].AsInt == playerInfo.id) { m["nick"] = nick; }
			}
		}
		Changed();
		callback(null, nick);
	}

	// Top levels of the players the server knows: the player and the guild members.
	public static void retreiveLeaderboard(string board, ZallaDexProfileCallback callback) {
		if (board != "TopLevel") {
			callback("no such leaderboard", null);
			return;
		}
		JSONArray rows = new JSONArray();
		GuildMember me = new GuildMember { id = playerInfo.id, nick = playerInfo.nick, toplevel = Achieve["NowLevelMission"].AsInt };
		foreach (GuildMember m in Items(Arr("guilds")).SelectMany(g => Items(g["members"])).Select(ToMember).Append(me)
			.GroupBy(m => m.id).Select(s => s.First()).OrderByDescending(m => m.toplevel)) {
			JSONClass row = new JSONClass();
			row["id"].AsInt = m.id;
			row["nick"] = m.nick;
			row["score"].AsInt = m.toplevel;
			rows.Add(row);
		}
		callback(null, rows.ToString());
	}
	#endregion

	#region Sign-in service
	public static void bindFB(ZallaDexProfileCallback callback) { callback(NoSignIn, null); }
	public static void bindG(ZallaDexProfileCallback callback) { callback(NoSignIn, null); }
	public static void inviteFB(string title, Action<string, string[]> callback) { callback(NoSignIn, null); }
	// No callback: the share just does not happen.
	public static void shareToFB(string link, string title, string caption, string description, string picture) { }
	#endregion

	#region Guilds and chat
	public static void guildQuery(GuildAction action, ZallaDexProfileCallback callback) {
		Guilds(action, null, 0, callback);
	}

	public static void guildQuery(GuildAction action, string name, ZallaDexProfileCallback callback) {
		Guilds(action, name, 0, callback);
	}

	// The number is a guild for join and memberList, a member for accept, reject and kick.
	public static void guildQuery(GuildAction action, int id, ZallaDexProfileCallback callback) {
		Guilds(action, null, id, callback);
	}

	static void Guilds(GuildAction action, string name, int id, ZallaDexProfileCallback callback) {
		JSONArray guilds = Arr("guilds");
		JSONNode p = State["player"];
		int role = playerInfo.guildRole;
		bool inGuild = playerInfo.guildID > 0 && role < RoleLeft;
		JSONNode mine = Find(playerInfo.guildID);
		string error = null;
		switch (action) {
		case GuildAction.list:
		case GuildAction.search:
			GuildSearched = Items(guilds).Select(ToGuild)
				.Where(g => action == GuildAction.list || g.guildName.IndexOf(name ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0)
				.OrderByDescending(g => g.rank).ToArray();
			break;
		case GuildAction.create:
			if (inGuild || string.IsNullOrEmpty(name) || Items(guilds).Any(g => (string)g["guildName"] == name)) {
				error = "cannot create " + name;
				break;
			}
			JSONClass guild = new JSONClass();
			guild["guildID"].AsInt = NextID();
			guild["guildName"] = name;
			guild["members"] = new JSONArray();
			guilds.Add(guild);
			AddMember(guild, RoleMaster);
			GuildDetails = ToGuild(guild);
			break;
		case GuildAction.join:
			JSONNode target = Find(id);
			if (inGuild || target == null || ToGuild(target).members.Length >= GuildSize) {
				error = "cannot join";
				break;
			}
			AddMember(target, RoleApplicant);
			break;
		case GuildAction.cxlJoin:
			if (mine == null || role != RoleApplicant) {
				error = "no application";
				break;
			}
			RemoveMember(mine, playerInfo.id);
			p["guildID"].AsInt = 0;
			break;
		case GuildAction.memberList:
			if (Find(id) == null) {
				error = "no such guild";
				break;
			}
			GuildDetails = ToGuild(Find(id));
			break;
		case GuildAction.kick:
			// Only the master removes a member or officer, whose row stays as one who left.
			JSONNode kicked = mine == null ? null : Items(mine["members"]).FirstOrDefault(m => m["id"].AsInt == id);
			if (!inGuild || role != RoleMaster || kicked == null || kicked["role"].AsInt <= RoleMaster || kicked["role"].AsInt >= RoleLeft) {
				error = "not allowed";
				break;
			}
			kicked["role"].AsInt = RoleLeft;
			GuildDetails = ToGuild(mine);
			break;
		default:
			// Accepting or rejecting an applicant is for the master and the officers.
			JSONNode applicant = mine == null ? null : Items(mine["members"]).FirstOrDefault(m => m["id"].AsInt == id);
			if (!inGuild || (role != RoleMaster && role != RoleOfficer) || applicant == null || applicant["role"].AsInt != RoleApplicant) {
				error = "not allowed";
				break;
			}
			if (action == GuildAction.accept) {
				applicant["role"].AsInt = RoleMember;
			} else {
				RemoveMember(mine, id);
			}
			GuildDetails = ToGuild(mine);
			break;
		}
		if (error == null) { Changed(); }
		callback(error, error == null ? action.ToString() : null);
	}

	static JSONNode Find(int guildID) {
		return guildID > 0 ? Items(Arr("guilds")).FirstOrDefault(g => g["guildID"].AsInt == guildID) : null;
	}

	static void AddMember(JSONNode guild, int role) {
		JSONClass m = new JSONClass();
		m["id"].AsInt = playerInfo.id;
		m["nick"] = playerInfo.nick;
		m["role"].AsInt = role;
		guild["members"].Add(m);
		JSONNode p = State["player"];
		p["guildID"].AsInt = guild["guildID"].AsInt;
		p["guildRole"].AsInt = role;
	}

	static void RemoveMember(JSONNode guild, int id) {
		JSONNode members = guild["members"];
		for (int i = members.Count - 1; i >= 0; i--) {
			if (members[i]["id"].AsInt == id) { members.Remove(i); }
		}
	}

	static Guild ToGuild(JSONNode g) {
		GuildMember[] members = Items(g["members"]).Select(ToMember).ToArray();
		GuildMember master = members.FirstOrDefault(m => m.role == RoleMaster);
		return new Guild {
			guildID = g["guildID"].AsInt, guildName = Str(g["guildName"]), motto = Str(g["motto"]),
			xp = g["xp"].AsInt, rank = g["rank"].AsInt, members = members,
			memberCount = members.Count(m => m.role > RoleApplicant && m.role < RoleLeft),
			guildMaster = master == null ? string.Empty : master.nick
		};
	}

	// The player's own row shows the live top level and login time.
	static GuildMember ToMember(JSONNode m) {
		bool me = m["id"].AsInt == playerInfo.id;
		return new GuildMember {
			id = m["id"].AsInt, nick = Str(m["nick"]), role = m["role"].AsInt, score = m["score"].AsInt,
			toplevel = me ? Achieve["NowLevelMission"].AsInt : m["toplevel"].AsInt,
			loginTime = me ? loginTime : Date(m["loginTime"])
		};
	}

	// A guild's chat is for its members, not its applicants.
	static JSONArray Chat(ChatChannel channel) {
		if (playerInfo.guildID <= 0 || playerInfo.guildRole <= RoleApplicant || playerInfo.guildRole >= RoleLeft) { return null; }
		JSONClass chat = Obj("chat");
		string key = channel + playerInfo.guildID.ToString(Inv);
		if (!(chat[key] is JSONArray)) { chat[key] = new JSONArray(); }
		return (JSONArray)chat[key];
	}

	// Lines after lastID, newest first.
	public static void readChat(Action<string, JSONClass> callback, ChatChannel channel, int lastID) {
		JSONArray lines = Chat(channel);
		if (lines == null) {
			callback("not in a guild", null);
			return;
		}
		JSONArray newer = new JSONArray();
		for (int i = lines.Count - 1; i >= 0 && newer.Count < 50; i--) {
			if (lines[i]["chatID"].AsInt > lastID) { newer.Add(lines[i]); }
		}
		JSONClass message = new JSONClass();
		message["array"] = newer;
		callback(null, message);
	}

	public static void sendChat(string text, ChatChannel channel, ZallaDexProfileCallback callback) {
		JSONArray lines = Chat(channel);
		if (lines == null) {
			callback("not in a guild", null);
			return;
		}
		JSONClass line = new JSONClass();
		line["chatID"].AsInt = NextID();
		line["nick"] = playerInfo.nick;
		line["msg"] = text;
		lines.Add(line);
		Changed();
		callback(null, (string)line["chatID"]);
	}
	#endregion
}

}
