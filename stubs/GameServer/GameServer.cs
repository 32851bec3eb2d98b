// Stand-in for the game's online server (ElbeTix.GameServer): in-process, state in memory and in the data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;

namespace ElbeTix {

public static partial class GameServer {
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

	// The whole server state; the public fields below are views of it, rebuilt after each change.
	static JSONClass s_State;

	public static DateTime loginTime;
	public static PlayerInfo playerInfo = new PlayerInfo();
	public static JSONClass playerStats = new JSONClass();
	public static JSONClass ItemList = new JSONClass();
	public static JSONClass Achieve = new JSONClass();
	public static JSONClass DailyDone = new JSONClass();
	public static Trophy[] Trophy = new Trophy[0];
	public static DailyMission[] Daily = new DailyMission[0];
	public static ExchangeRate[] ExchangeRate = new ExchangeRate[0];
	public static MailData[] Mail = new MailData[0];
	public static Friend[] FriendList = new Friend[0];
	public static QnAEntry[] QnA = new QnAEntry[0];
	public static PetInfo[] PetList = new PetInfo[0];
	public static BuildInfo[] BuildList = new BuildInfo[0];
	public static Guild GuildDetails = new Guild();
	public static Guild[] GuildSearched = new Guild[0];
	// No sign-in service, so no profile picture.
	public static Texture2D ProfilePic;

	#region Clock
	static string s_ClockSetting = "unset";
	static DateTime s_Clock;
	static float s_ClockSeen;

	// GAME_CLOCK (or now), read at first use and again at a login where it has changed.
	static void SetClock() {
		string setting = Environment.GetEnvironmentVariable("GAME_CLOCK");
		if (setting == s_ClockSetting) { return; }
		s_ClockSetting = setting;
		s_Clock = string.IsNullOrEmpty(setting) ? DateTime.Now : DateTime.Parse(setting, Inv);
		s_ClockSeen = Time.time;
	}

	// The start clock plus the game time run since.
	public static DateTime ServerTime {
		get {
			if (s_ClockSetting == "unset") { SetClock(); }
			// A restarted engine clock counts on from where the server clock is.
			if (Time.time > s_ClockSeen) { s_Clock = s_Clock.AddSeconds(Time.time - s_ClockSeen); }
			s_ClockSeen = Time.time;
			return s_Clock;
		}
	}
	#endregion

	#region Login and state
	/// <summary>
	/// For the host: loads the state (the seed on first start), starts the server day, sets the
	/// login time and answers with the player's stats, the JSON that PXSave.UpdateStats reads.
	/// </summary>
	public static void Login(ZallaDexProfileCallback callback) {
		SetClock();
		Load();
		loginTime = ServerTime;
		JSONNode p = s_State["player"];
		string today = loginTime.ToString("yyyy-MM-dd", Inv);
		// The first login of a day checks in and clears the daily counters and missions.
		bool newDay = (string)s_State["day"] != today;
		if (newDay) {
			s_State["day"] = today;
			p["checkinTotal"].AsInt = p["checkinTotal"].AsInt + 1;
			s_State["dailyDone"] = new JSONClass();
			foreach (JSONNode d in Arr("dailies")) { d["collected"].AsBool = false; }
		}
		p["canCheckin"].AsBool = newDay;
		if ((string)s_State["rankWindow"] != EventWindow(loginTime)) { playerStats["pstate"].AsInt = 0; }
		Changed();
		callback(null, playerStats.ToString());
	}

	// Ends the session: the state goes to the data folder, and the next Login reads it from there.
	public static void Release() {
		if (s_State != null) { Save(); }
	}

	static string StatePath { get { return Path.Combine(EngineLoop.DataPath, "GameServer.json"); } }
	// The seed is copied to the build output beside the program.
	static string SeedPath { get { return Path.Combine(AppContext.BaseDirectory, "seed.json"); } }

	static void Load() {
		string file = File.Exists(StatePath) ? StatePath : SeedPath;
		s_State = (JSONClass)JSON.Parse(File.ReadAllText(file));
		Refresh();
	}

	static JSONClass State {
		get { if (s_State == null) { Load(); } return s_State; }
	}

	static void Save() {
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(StatePath)));
		File.WriteAllText(StatePath, s_State.ToString());
	}

	static void Changed() {
		Refresh();
		Save();
	}

	static JSONClass Obj(string key) {
		if (!(State[key] is JSONClass)) { State[key] = new JSONClass(); }
		return (JSONClass)State[key];
	}

	static JSONArray Arr(string key) {
		if (!(State[key] is JSONArray)) { State[key] = new JSONArray(); }
		return (JSONArray)State[key];
	}

	static IEnumerable<JSONNode> Items(JSONNode array) {
		foreach (JSONNode n in array) { yield return n; }
	}

	static int IndexOf(JSONArray array, string key, string value) {
		for (int i = 0; i < array.Count; i++) {
			if ((string)array[i][key] == value) { return i; }
		}
		return -1;
	}

	static string Str(JSONNode n) { return (string)n ?? string.Empty; }

	static DateTime Date(JSONNode n) {
		DateTime d;
		return DateTime.TryParse((string)n, Inv, DateTimeStyles.None, out d) ? d : new DateTime();
	}

	static int NextID() {
		int id = State["nextID"].AsInt + 1;
		State["nextID"].AsInt = id;
		return id;
	}

	static Reward ToReward(JSONNode n) {
		if (n["type"] == null) { return new Reward(0); }
		Reward r = new Reward(n["type"].AsInt, n["enum"].AsInt, n["amount"].AsInt);
		r.item = Str(n["item"]);
		return r;
	}

	// Pays a reward: a currency into the stats, anything else into the items.
	static void Pay(Reward r) {
		if (r.rewardType < 0) { return; }
		if ((RewardType)r.rewardType == RewardType.currency) {
			JSONNode stat = playerStats[((InGameCurrency)r.rewardEnum).ToString()];
			stat.AsDouble = stat.AsDouble + r.amount;
		} else {
			ItemList[r.item].AsInt = ItemList[r.item].AsInt + r.amount;
		}
	}

	static void Refresh() {
		JSONNode p = State["player"];
		playerInfo = new PlayerInfo {
			id = p["id"].AsInt, pid = Str(p["pid"]), pass = Str(p["pass"]), nick = Str(p["nick"]),
			fbID = Str(p["fbID"]), googleID = Str(p["googleID"]),
			guildID = p["guildID"].AsInt, guildRole = p["guildRole"].AsInt, guildTime = Date(p["guildTime"]),
			checkinTotal = p["checkinTotal"].AsInt, canCheckin = p["canCheckin"].AsBool
		};
		playerStats = Obj("stats");
		ItemList = Obj("items");
		Achieve = Obj("achieve");
		DailyDone = Obj("dailyDone");
		Trophy = Items(Arr("trophies")).Select(n => new Trophy {
			TrophyName = n["name"], category = n["category"].AsInt, field = n["field"],
			count = n["count"].AsDouble, reward = ToReward(n["reward"]), collected = n["collected"].AsBool
		}).ToArray();
		Daily = Items(Arr("dailies")).Select(n => new DailyMission {
			TrophyName = n["name"], category = n["category"].AsInt, field = n["field"],
			count = n["count"].AsDouble, reward = ToReward(n["reward"]), collected = n["collected"].AsBool
		}).ToArray();
		ExchangeRate = Items(Arr("exchange")).Select(n => new ExchangeRate {
			from = n["from"], to = n["to"], pay = n["pay"].AsInt, receive = n["receive"].AsInt,
			remarks = n["remarks"], readme = Str(n["readme"])
		}).ToArray();
		Mail = Items(Arr("mails")).Select(n => new MailData {
			mid = n["mid"].AsInt, senderID = n["senderID"].AsInt, sender = Str(n["sender"]),
			subject = Str(n["subject"]), message = Str(n["message"]), date = Str(n["date"]), url = Str(n["url"]),
			reward = ToReward(n["reward"]), isRead = n["isRead"].AsBool, isCollected = n["isCollected"].AsBool
		}).ToArray();
		FriendList = Items(Arr("friends")).Select(n => new Friend { id = n["id"].AsInt, friendship = n["friendship"].AsInt }).ToArray();
		// Kept oldest first; the game lists the newest first.
		QnA = Items(Arr("qna")).Select(n => new QnAEntry { isQuery = n["isQuery"].AsBool, message = Str(n["message"]) }).Reverse().ToArray();
		PetList = Items(Arr("pets")).Select(n => new PetInfo {
			type = n["type"], level = n["level"].AsInt, rank = n["rank"].AsInt, status = n["status"].AsInt, cooldown1 = Date(n["cooldown1"])
		}).ToArray();
		BuildList = Items(Arr("builds")).Select(n => new BuildInfo { cooldown = Date(n["cooldown"]) }).ToArray();
	}
	#endregion

	// Runs the callbacks that a caller expects on a later frame.
	sealed class GameServerPump : MonoBehaviour {
		internal static readonly Queue<Action> s_Queue = new Queue<Action>();
		void Update() {
			for (int n = s_Queue.Count; n > 0; n--) { s_Queue.Dequeue()(); }
		}
	}
	static GameServerPump s_Pump;

	static void NextFrame(Action action) {
		// A new scene drops the old pump and what it still held for the old scene.
		if (s_Pump == null) {
			GameServerPump.s_Queue.Clear();
			s_Pump = new GameObject("GameServer").AddComponent<GameServerPump>();
		}
		GameServerPump.s_Queue.Enqueue(action);
	}
}

}
