/*
 * Builds newline-terminated JSON-style request text by hand and defines the value structs for
 * rewards, pet, building, stat, item, alchemy and weekly-boss queries, plus trophy and
 * daily-mission entries. TcpFormPlain gathers fields in one StringBuilder through AddField, and
 * FinalizeD then escapes the text, closes it and puts MultiplayerNetwork.keyIndex in front.
 * PetQuery can pack a 2D position into its gender int and unpack it again. Trophy and DailyMission
 * read live counters from the GameServer tables to report progress, and they sort uncollected
 * entries before collected ones.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography .X509Certificates;
using System.Net.Security;
using System.Text;
using Random = UnityEngine.Random;
using System.Collections;

using Debug = UnityEngine.Debug;
using MibeRel;
using AesLib;
using Hashtable = System.Collections.Hashtable;

namespace MibeRel {
//TCP
public class TcpFormPlain {
	/// <summary>
	/// Holds the text from the opening brace onward; AddField appends to it and FinalizeD changes
	/// it in place.
	/// </summary>
	private StringBuilder sb;
	/// <summary>
	/// True until the first field is added, so a comma goes only between fields.
	/// </summary>
	private bool isNew;
	public TcpFormPlain() {
		sb = new StringBuilder().Append('{');
		isNew = true;
	}
	public void AddField(string key, string value) {
		if(isNew) { isNew = false; } else { sb.Append(','); }
		// Only quotes in the value are escaped, not in the key; a null value throws here when
		// Replace is called.
		sb.Append('\"').Append(key).Append("\":\"").Append(value.Replace("\"", "\\\"")).Append('\"');
	}
	public void AddField(string key, int value) {
		if(isNew) { isNew = false; } else { sb.Append(','); }
		sb.Append('\"').Append(key).Append("\":").Append(value);
	}
	public string FinalizeD() {
		// Doubles every backslash. The next line then turns \\" back into \" so the quote escapes
		// from AddField survive: a"b becomes a\"b, then a\\"b, then a\"b again.
		sb.Replace(@"\", @"\\");
		sb.Replace(@"\\""", @"\""");
		// Control characters are replaced only after the backslash doubling, so the backslashes
		// added here are not doubled. FinalizeD changes sb, so a second call would escape again
		// and add another brace and prefix.
		sb.Replace("\n", @"\n");
        sb.Replace("\r", @"\r");
        sb.Replace("\t", @"\t");
        sb.Replace("\b", @"\b");
        sb.Replace("\f", @"\f");
        sb.Append("}");
		sb.Append("\n");
		// The prefix goes in front of the opening brace, outside the escaped text.
		sb.Insert(0, MultiplayerNetwork.keyIndex);
		return sb.ToString();
	}
}
}

namespace ElbeTix {

public struct Reward {
	public int rewardType;
	public int rewardEnum;
	public int amount;
	public string item;
	/// <summary>
	/// Gives an empty reward marked by rewardType -1; the argument's value is not read.
	/// </summary>
	public Reward(int a) {
		rewardType = -1;
		rewardEnum = 0;
		amount = 0;
		item = string.Empty;
	}
	public Reward(int type, int enm, int count) {
		rewardType = type;
		rewardEnum = enm;
		amount = count;
		item = string.Empty;
	}
	public Reward(int type, string _item, int count) {
		rewardType = type;
		rewardEnum = 0;
		amount = count;
		item = _item;
	}
}
public struct PetQuery {
	public PetAction action;
	public int petID;
	public string type;
	public int rank;
	public int status;
	/// <summary>
	/// Level up times
	/// </summary>
	public int levelup;
	public int gender;
	public string cooldown1;
	public PetQuery(PetAction _action) {
		action = _action;
		petID = 0;
		type = string.Empty;
		status = 0;
		rank = 0;
		levelup = 0;
		gender = 0;
		// Placeholder in the same layout that the DateTime constructor writes with yyyy-MM-dd
		// HH:mm:ss.
		cooldown1 = "0000-00-00 00:00:00";
	}
	public PetQuery(PetAction _action, int _petID, string _type) {
		action = _action;
		petID = _petID;
		type = _type;
		status = 0;
		rank = 0;
		levelup = 0;
		gender = 0;
		cooldown1 = "0000-00-00 00:00:00";
	}
	public PetQuery(PetAction _action, int _petID, int _status) {
		action = _action;
		petID = _petID;
		type = string.Empty;
		status = _status;
		rank = 0;
		levelup = 0;
		gender = 0;
		cooldown1 = "0000-00-00 00:00:00";
	}
	public PetQuery(PetAction _action, string _type) {
		action = _action;
		petID = 0;
		type = _type;
		status = 0;
		rank = 0;
		levelup = 0;
		gender = 0;
		cooldown1 = "0000-00-00 00:00:00";
	}
	public PetQuery(PetAction _action, string _type, int _levelup, int _rank, PetStatus _status) {
		action = _action;
		petID = 0;
		type = _type;
		status = (int) _status;
		rank = _rank;
		levelup = _levelup;
		gender = 0;
		cooldown1 = "0000-00-00 00:00:00";
	}
	public PetQuery(PetAction _action, string _type, Vector3 _pos) {
		action = _action;
		petID = 0;
		type = _type;
		status = 0;
		rank = 0;
		levelup = 0;
		gender = PetPosV3ToGender(_pos);
		cooldown1 = "0000-00-00 00:00:00";
	}
	public PetQuery(PetAction _action, string _type, PetStatus _status, System.DateTime _datetime) {
		action = _action;
		petID = 0;
		type = _type;
		status = (int) _status;
		rank = 0;
		levelup = 0;
		gender = 0;
		cooldown1 = _datetime.ToString("yyyy-MM-dd HH:mm:ss");
	}
	/// <summary>
	/// Keeps each coordinate modulo 100 at 0.01 steps, after a sign marker: 10000 when positive,
	/// 20000 when zero or negative. For x=3.25 the x part is 10325, and for y=-1.5 the y part is
	/// 20150. The x part is then scaled by 100000 and the y part is added.
	/// </summary>
	public static int PetPosV3ToGender(Vector3 _pos, bool _disable = false) {
		if(_disable) { return 0; }
		float x = 0f;
    	if(_pos.x > 0f) { x = 10000f; } else { x = 20000f; }	/* sign of the coordinate */
		x += Mathf.Floor(Mathf.Abs(_pos.x) % 100f * 100f);		/* the 100s digit for 0.01 */
		float y = 0f;
		if(_pos.y > 0f) { y = 10000f; } else { y = 20000f; }	/* sign of the coordinate */
		y += Mathf.Floor(Mathf.Abs(_pos.y) % 100f * 100f);		/* the 100s digit for 0.01 */
		return (int) (x * 100000f + y);
	}
	/// <summary>
	/// Reverses PetPosV3ToGender, and 0 (the disabled value) gives Vector3.one. The high part 20150
	/// gives (20000-20150)/100 = -1.5 and 10325 gives 3.25, so only the last two integer digits and
	/// two decimals of a position come back.
	/// </summary>
	public static Vector3 PetGenderToPosV3(int _gender, float _z = 0) {
		if(_gender == 0) { return Vector3.one; }
		float x = Mathf.Floor(_gender/100000);
		if(x >= 20000f) { x = (20000f - x)/100f; } else { x = (x - 10000f)/100f; }
		float y = _gender % 100000;
		if(y >= 20000f) { y = (20000f - y)/100f; } else { y = (y - 10000f)/100f; }
		return new Vector3(x, y, _z);
	}
};
public struct Trophy : IComparable<Trophy> {
    public string TrophyName;
    public int category;
    public string field;
    public double count;
    public Reward reward;
    public bool collected;
	public bool achieved {
		get {
			if(collected) { return true; }
			// Category 0 compares playerStats and any other category compares Achieve; a collected
			// trophy counts as achieved without reading either table.
			return (category == 0 ?
				GameServer.playerStats[field].AsDouble :
				GameServer.Achieve[field].AsDouble)
				>= count; }
	}
	public string progress {
		get {
			if(category == 0) {
				return ACValue.instance.SetString(GameServer.playerStats[field].AsDouble) + '/'
				+ ACValue.instance.SetString(count);
			}
			// A missing Achieve entry is shown as 0 progress.
			if(GameServer.Achieve[field] == null) { return "0/" + ACValue.instance.SetString(count); }
			return ACValue.instance.SetString(GameServer.Achieve[field].AsDouble) + '/'
				+ ACValue.instance.SetString(count);
		}
	}
	/// <summary>
	/// Collected trophies sort after uncollected ones. Uncollected ones score -1000 times their
	/// progress ratio, so 5/10 (-500) comes before 2/10 (-200). A missing Achieve entry scores
	/// +count and sorts after any that have started, and the int cast makes ratio gaps under 0.001
	/// compare as equal.
	/// </summary>
	public int CompareTo(Trophy other) {
		if(collected) {
			if(other.collected) { return 0; } else { return 1; }
		} else {
			if(other.collected) { return -1; }
			double s = 0d;
			double o = 0d;
			if(category == 0) {
				s = -1000d * GameServer.playerStats[field].AsDouble / count;
			} else if(GameServer.Achieve[field] != null) {
				s = -1000d * GameServer.Achieve[field].AsDouble / count;
			} else { s = count; }
			if(other.category == 0) {
				o = -1000d * GameServer.playerStats[other.field].AsDouble / other.count;
			} else if(GameServer.Achieve[other.field] != null) {
				o = -1000d * GameServer.Achieve[other.field].AsDouble / other.count;
			} else { o = other.count; }
			return (int) (s - o);
		}
	}
}
public struct DailyMission : IComparable<DailyMission> {
	public string TrophyName;
    public int category;
    public string field;
    public double count;
	public Reward reward;
    public bool collected;
	public bool achieved {
		get {
			if(collected) { return true; }
	        // Category 0 reads playerStats, category 1 reads DailyDone, and every other category
	        // reads Achieve.
	        if(category == 0) {
	            return GameServer.playerStats[field].AsDouble >= count;
	        } else if(category == 1) {
	            return GameServer.DailyDone[field].AsDouble >= count;
	        }
	        return GameServer.Achieve[field].AsDouble >= count;
		}
	}
	public string progress {
		get {
			if(category == 0) {
				return (string) GameServer.playerStats[field]
				+ '/' + ACValue.instance.SetString(count);
			}
			if(category == 1) {
				if(GameServer.DailyDone[field] == null) { return "0/" + ACValue.instance.SetString(count);}
				return ACValue.instance.SetString(GameServer.DailyDone[field].AsDouble) + '/'
				+ ACValue.instance.SetString(count);
			}
			// Categories other than 0 and 1 always show a denominator of 30, whatever count holds.
			if(GameServer.Achieve[field] == null) { return "0 / 30"; }
			return (string) GameServer.Achieve[field] + " / 30";
		}
	}
	/// <summary>
	/// Same ordering as Trophy.CompareTo, except that every nonzero category reads DailyDone here.
	/// </summary>
	public int CompareTo(DailyMission other) {
		if(collected) {
			if(other.collected) { return 0; } else { return 1; }
		} else {
			if(other.collected) { return -1; }
			double s = 0d;
			double o = 0d;
			if(category == 0) {
				s = -1000d * GameServer.playerStats[field].AsDouble / count;
			} else if(GameServer.DailyDone[field] != null) {
				s = -1000d * GameServer.DailyDone[field].AsDouble / count;
			} else { s = count; }
			if(other.category == 0) {
				o = -1000d * GameServer.playerStats[other.field].AsDouble / other.count;
			} else if(GameServer.DailyDone[other.field] != null) {
				o = -1000d * GameServer.DailyDone[other.field].AsDouble / other.count;
			} else { o = other.count; }
			return (int) (s - o);
		}
	}
}

public struct BuildQuery {
	public BuildAction action;
	public int bID;
	public string type;
	public int status;
	public BuildQuery(BuildAction _action) {
		action = _action;
		bID = 0;
		type = string.Empty;
		status = 0;
	}
	/// <summary>
	/// The overloads differ by whether a type string is passed; status defaults to 0 in both.
	/// </summary>
	public BuildQuery(BuildAction _action, int _bID, string _type, int _status = 0) {
		action = _action;
		bID = _bID;
		type = _type;
		status = _status;
	}
	public BuildQuery(BuildAction _action, int _bID, int _status = 0) {
		action = _action;
		bID = _bID;
		type = string.Empty;
		status = _status;
	}
}
public struct StatsQuery {
	public StatsAction action;
	public string field;
	public double value;
	/// <summary>
	/// Long values are stored as double, so integers above 2^53 lose precision.
	/// </summary>
	public StatsQuery(StatsAction _action, string _field, long _value) {
		action = _action;
		field = _field;
		value = _value;
	}
	public StatsQuery(StatsAction _action, string _field, double _value) {
		action = _action;
		field = _field;
		value = _value;
	}
}
public struct ItemQuery {
	public ItemAction action;
	public string field;
	public int value;
	/// <summary>
	/// Without arguments the item is null and the quantity is 1; AlchemyQuery and WeeklyBossQuery
	/// below use the same defaults.
	/// </summary>
	public ItemQuery(ItemAction _action, string _item = null, int _qty = 1) {
		action = _action;
		field = _item;
		value = _qty;
	}
};
public struct AlchemyQuery {
	public AlchemyAction action;
	public string field;
	public int value;
	public AlchemyQuery(AlchemyAction _action, string _item = null, int _qty = 1) {
		action = _action;
		field = _item;
		value = _qty;
	}
};
public struct WeeklyBossQuery {
	public WeeklyBossAction action;
	public string field;
	public int value;
	public WeeklyBossQuery(WeeklyBossAction _action, string _item = null, int _qty = 1) {
		action = _action;
		field = _item;
		value = _qty;
	}
};

}
