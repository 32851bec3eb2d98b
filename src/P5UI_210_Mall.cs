using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mall; it names the buff items that PXSave.FetchItem looks for. The shop's exchange rates
/// sell no coin or experience buffs, so both lists start empty.
/// </summary>
public class P5UI_210_Mall : MonoBehaviour {

	public static List<string> coinUp = new List<string>();

	public static List<string> xpUp = new List<string>();
}
