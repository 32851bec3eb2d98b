/*
 * Loads Bakemono prefabs for ten level tiers from the Config/BakemonoList JSON and spawns one tier
 * at a time. Init must run first. It reads the config and, during a localized date window, appends
 * extra names to every tier. It then loads each tier's prefabs into m_bakemono_00 to m_bakemono_90
 * and at once instantiates the daily bosses and the SP112 boss as children. BakamonoInit swaps
 * m_BakemonoList for fresh initialized copies of one tier, SetBakemono picks one of them at
 * random, and Logout destroys them.
 */
using UnityEngine;
using SimpleJSON;
using ElbeTix;

public class LevelBakemono : MonoBehaviour {
	public Bakemono[] m_DailyBoss;
	public Bakemono m_MoneyBoss;

	/// <summary>
	/// Prefab templates for tier 0 to 9 in BakemonoList order; BakamonoInit instantiates copies of
	/// them.
	/// </summary>
	public Bakemono[] m_bakemono_00;
	public Bakemono[] m_bakemono_10;
	public Bakemono[] m_bakemono_20;
	public Bakemono[] m_bakemono_30;
	public Bakemono[] m_bakemono_40;
	public Bakemono[] m_bakemono_50;
	public Bakemono[] m_bakemono_60;
	public Bakemono[] m_bakemono_70;
	public Bakemono[] m_bakemono_80;
	public Bakemono[] m_bakemono_90;
	/// <summary>
	/// Live instances of the current tier, owned by this object: BakamonoInit and Logout destroy
	/// them.
	/// </summary>
	public Bakemono[] m_BakemonoList;
	 
	int m_count = 0;
	 
	public void Init() {
		// The as-cast gives null when the resource is missing, so .text then throws.
		JSONClass _Bakemono = JSON.Parse((Resources.Load("Config/BakemonoList") as TextAsset).text).AsObject;
		// 文字列の入出 例:"5,6"
		string[] number = 	TextLocalization.Language.text("LevelAddNumber").Split ( ',' );
		// 文字列の入出 例:"2017-04-04"
		System.DateTime start;
		// A failed parse leaves the value at DateTime.MinValue, so a bad end date keeps the window
		// closed, while a bad start date removes only the lower bound.
		System.DateTime.TryParse(  TextLocalization.Language.text("LevelAddStart"), out start );
		System.DateTime end;
		System.DateTime.TryParse(  TextLocalization.Language.text("LevelAddEnd"), out end );

		// 6,7,8 は1ステージの羊の数に追加される要素
		if ( TextLocalization.Language.text ("LevelAddNumber") != "LevelAddNumber" && number.Length > 0 &&  start < GameServer.ServerTime && end > GameServer.ServerTime ) {
			for ( int i = 0; i < number.Length; i++ ) {
				for ( int j = 0; j < _Bakemono["BakemonoList"].Count; j++ ) {
					
					// Index Count+i lies past the end of the list, which SimpleJSON's array setter
					// turns into an append. For example, with "5,6" a tier of 4 names grows to 6,
					// ending in "5" and "6".
					_Bakemono["BakemonoList"][j][_Bakemono["BakemonoList"][j].Count+i] = number[i];
				}
			}
		}
			


		// Sizes are read after the appends, so the extra names are loaded too; the config needs at
		// least ten tier lists.
		m_bakemono_00 = new Bakemono[_Bakemono["BakemonoList"][0].Count];
		m_bakemono_10 = new Bakemono[_Bakemono["BakemonoList"][1].Count];
		m_bakemono_20 = new Bakemono[_Bakemono["BakemonoList"][2].Count];
		m_bakemono_30 = new Bakemono[_Bakemono["BakemonoList"][3].Count];
		m_bakemono_40 = new Bakemono[_Bakemono["BakemonoList"][4].Count];
		m_bakemono_50 = new Bakemono[_Bakemono["BakemonoList"][5].Count];
		m_bakemono_60 = new Bakemono[_Bakemono["BakemonoList"][6].Count];
		m_bakemono_70 = new Bakemono[_Bakemono["BakemonoList"][7].Count];
		m_bakemono_80 = new Bakemono[_Bakemono["BakemonoList"][8].Count];
		m_bakemono_90 = new Bakemono[_Bakemono["BakemonoList"][9].Count];

		m_DailyBoss = new Bakemono[_Bakemono["DailyBossData"].Count];
		for (int i = 0; i < m_bakemono_00.Length; i++) {
			m_bakemono_00[i] = Resources.Load<Bakemono> ("Parfeb/Sheep/"+_Bakemono ["BakemonoList"] [0] [i]);
		}

		for (int i = 0; i < m_bakemono_10.Length; i++) {
			m_bakemono_10[i] = Resources.Load<Bakemono> ("Parfeb/Sheep/"+_Bakemono ["BakemonoList"] [1] [i]);
		}

		for (int i = 0; i < m_bakemono_20.Length; i++) {
			m_bakemono_20[i] = Resources.Load<Bakemono> ("Parfeb/Sheep/"+_Bakemono ["BakemonoList"] [2] [i]);
		}

		for (int i = 0; i < m_bakemono_30.Length; i++) {
			m_bakemono_30[i] = Resources.Load<Bakemono> ("Parfeb/Sheep/"+_Bakemono ["BakemonoList"] [3] [i]);
		}

		for (int i = 0; i < m_bakemono_40.Length; i++) {
			m_bakemono_40[i] = Resources.Load<Bakemono> ("Parfeb/Sheep/"+_Bakemono ["BakemonoList"] [4] [i]);
		}

		for (int i = 0; i < m_bakemono_50.Length; i++) {
			m_bakemono_50[i] = Resources.Load<Bakemono> ("Parfeb/Sheep/"+_Bakemono ["BakemonoList"] [5] [i]);
		}

		for (int i = 0; i < m_bakemono_60.Length; i++) {
			m_bakemono_60[i] = Resources.Load<Bakemono> ("Parfeb/Sheep/"+_Bakemono ["BakemonoList"] [6] [i]);
		}

		for (int i = 0; i < m_bakemono_70.Length; i++) {
			m_bakemono_70[i] = Resources.Load<Bakemono> ("Parfeb/Sheep/"+_Bakemono ["BakemonoList"] [7] [i]);
		}

		for (int i = 0; i < m_bakemono_80.Length; i++) {
			m_bakemono_80[i] = Resources.Load<Bakemono> ("Parfeb/Sheep/"+_Bakemono ["BakemonoList"] [8] [i]);
		}

		for (int i = 0; i < m_bakemono_90.Length; i++) {
			m_bakemono_90[i] = Resources.Load<Bakemono> ("Parfeb/Sheep/"+_Bakemono ["BakemonoList"] [9] [i]);
		}


		for (int i = 0; i < m_DailyBoss.Length; i++) {
			// Bosses are instantiated once here, at the origin and parented to this transform;
			// Logout leaves them alone.
			m_DailyBoss [i] = Instantiate (Resources.Load<Bakemono> ("Parfeb/Sheep/" + _Bakemono ["DailyBossData"] [i]), Vector3.zero, Quaternion.identity, this.gameObject.transform);
			m_DailyBoss [i].Init ();
		}

		m_MoneyBoss = Instantiate (Resources.Load<Bakemono> ("Parfeb/Sheep/SP112"), Vector3.zero, Quaternion.identity, this.gameObject.transform);
		m_MoneyBoss.Init ();
	}

	/// <summary>
	/// Destroys the previous tier's instances, then fills m_BakemonoList with new initialized
	/// copies of tier i_level. Any value outside 0 to 8, negatives included, takes the default
	/// branch and uses tier 9.
	/// </summary>
	public void BakamonoInit(int i_level,int i_Type) {
		for (int i = 0; i < m_BakemonoList.Length; i++) {
			// Unity's overloaded null check also treats instances already destroyed by Logout as
			// null, so they are not destroyed twice.
			if (m_BakemonoList [i] != null) {
				Destroy (m_BakemonoList [i].gameObject);
			}
		}
		switch (i_level) {
		case 0:
			m_BakemonoList = new Bakemono[m_bakemono_00.Length];
			for (int i = 0; i < m_bakemono_00.Length; i++) {
				m_BakemonoList [i] = Instantiate (m_bakemono_00 [i], Vector3.zero, Quaternion.identity, this.gameObject.transform);
				m_BakemonoList [i].Init ();
			}
			break;
		case 1:
			m_BakemonoList = new Bakemono[m_bakemono_10.Length];
			for (int i = 0; i < m_bakemono_10.Length; i++) {
				m_BakemonoList [i] = Instantiate (m_bakemono_10 [i], Vector3.zero, Quaternion.identity, this.gameObject.transform);
				m_BakemonoList [i].Init ();
			}
			break;
		case 2:
				m_BakemonoList = new Bakemono[m_bakemono_20.Length];
				for (int i = 0; i < m_bakemono_20.Length; i++) {
					m_BakemonoList [i] = Instantiate (m_bakemono_20 [i], Vector3.zero, Quaternion.identity, this.gameObject.transform);
					m_BakemonoList [i].Init ();
				}
			break;
		case 3:
			m_BakemonoList = new Bakemono[m_bakemono_30.Length];
			for (int i = 0; i < m_bakemono_30.Length; i++) {
				m_BakemonoList [i] = Instantiate (m_bakemono_30 [i], Vector3.zero, Quaternion.identity, this.gameObject.transform);
				m_BakemonoList [i].Init ();
			}
			break;
		case 4:
			m_BakemonoList = new Bakemono[m_bakemono_40.Length];
			for (int i = 0; i < m_bakemono_40.Length; i++) {
				m_BakemonoList [i] = Instantiate (m_bakemono_40 [i], Vector3.zero, Quaternion.identity, this.gameObject.transform);
				m_BakemonoList [i].Init ();
			}
			break;
		case 5:
			m_BakemonoList = new Bakemono[m_bakemono_50.Length];
			for (int i = 0; i < m_bakemono_50.Length; i++) {
				m_BakemonoList [i] = Instantiate (m_bakemono_50 [i], Vector3.zero, Quaternion.identity, this.gameObject.transform);
				m_BakemonoList [i].Init ();
			}
			break;
		case 6:
			m_BakemonoList = new Bakemono[m_bakemono_60.Length];
			for (int i = 0; i < m_bakemono_60.Length; i++) {
				m_BakemonoList [i] = Instantiate (m_bakemono_60 [i], Vector3.zero, Quaternion.identity, this.gameObject.transform);
				m_BakemonoList [i].Init ();
			}
			break;
		case 7:
			m_BakemonoList = new Bakemono[m_bakemono_70.Length];
			for (int i = 0; i < m_bakemono_70.Length; i++) {
				m_BakemonoList [i] = Instantiate (m_bakemono_70 [i], Vector3.zero, Quaternion.identity, this.gameObject.transform);
				m_BakemonoList [i].Init ();
			}
			break;
		case 8:
			m_BakemonoList = new Bakemono[m_bakemono_80.Length];
			for (int i = 0; i < m_bakemono_80.Length; i++) {
				m_BakemonoList [i] = Instantiate (m_bakemono_80 [i], Vector3.zero, Quaternion.identity, this.gameObject.transform);
				m_BakemonoList [i].Init ();
			}
			break;
		default :
			m_BakemonoList = new Bakemono[m_bakemono_90.Length];
			for (int i = 0; i < m_bakemono_90.Length; i++) {
				m_BakemonoList [i] = Instantiate (m_bakemono_90 [i], Vector3.zero, Quaternion.identity, this.gameObject.transform);
				m_BakemonoList [i].Init ();
			}
			break;
		}
	}

	/// <summary>
	/// The integer overload of Random.Range excludes the upper bound, so every live instance is
	/// equally likely. At least one instance is needed, since an empty list would be indexed at 0.
	/// </summary>
	public Bakemono SetBakemono() {
		return m_BakemonoList [Random.Range (0, m_BakemonoList.Length)];
	}


	/// <summary>
	/// Stale references stay in the array until the next BakamonoInit replaces it.
	/// </summary>
	public void Logout() {
		for (int i = 0; i < m_BakemonoList.Length; i++) {
			if (m_BakemonoList [i] != null) {
				Destroy (m_BakemonoList [i].gameObject);
			}
		}
	}
}
